/*
 * Shows a newly unlocked ball's sprite and its unlock condition. For mission balls it also clears
 * the saved newBall mark.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnLockedBallUI : MonoBehaviour
{
    public Image image;
    public Text conditionText;

    public void SetInfo(cCustomize_Ball _BallTable)
    {
        image.sprite = GameUtils_Ball.GetBallSprite(_BallTable.CustomizeBallType);

        switch (_BallTable.CumstomizeConditionType)
        {
            case CumstomizeConditionType.CCT_Normal:
                break;
            case CumstomizeConditionType.CCT_Video:
                break;
            case CumstomizeConditionType.CCT_Mission:
                // Only mission balls clear their newBall mark here. Every other condition type
                // leaves the saved info untouched.
                GameData.CustomizeBallInfo info = GameData.customizeInfo.customizeBallInfoList.Find(o => o.customizeBallType == _BallTable.CustomizeBallType);
                info.newBall = false;
                break;
            case CumstomizeConditionType.CCT_Challenge:
                break;
            case CumstomizeConditionType.CCT_Roulette:
                break;
            case CumstomizeConditionType.CCT_Fish:
                break;
            default:
                break;
        }
        

        
        // The condition text comes from the Customize row that matches both the condition type and
        // the mission type. It is formatted with the ball's ConditionNum.
        cCustomize customize = DataTableManager.instance.Customize.Find(o => o.CumstomizeConditionType == _BallTable.CumstomizeConditionType && o.MissionType == _BallTable.MissionType);
        conditionText.text = string.Format(customize.ConditionText, _BallTable.ConditionNum);
    }

    public void OnCloseUI()
    {
        MonoSingleton<UIManager>.instance.Remove<UnLockedBallUI>();
    }
}
