/*
 * Shows one ball's mission unlock condition: the mission text filled in with its target, progress
 * as value/target, and the ball sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionSodaConditionUI : MonoBehaviour
{
    public Text conditionText;
    public Text sliderText;
    public Image ballImage;
    public Slider slider;

    public void SetInfo(CustomizeBallType _BallType)
    {
        cCustomize_Ball ball = MonoSingleton<DataTableManager>.instance.Customize_Ball.Find(o => o.CustomizeBallType == _BallType);
        string explain = MonoSingleton<DataTableManager>.instance.MissionDisplay.Find(o => o.MissionType == ball.MissionType).Explain;
        // The table's explain text is a format string, and its {0} receives ConditionNum.
        conditionText.text = string.Format(explain, ball.ConditionNum);

        GameData.MissionDetailInfo missionInfo = GameData.missionInfo.infoList.Find(o => o.missionType == ball.MissionType);
        sliderText.text = string.Format("{0}/{1}", missionInfo.value, ball.ConditionNum);
        // For example, a value of 3 against a target of 10 shows "3/10" and puts the slider at
        // 0.3.
        slider.value = (float)missionInfo.value / ball.ConditionNum;

        ballImage.sprite = GameUtils_Ball.GetBallSprite(ball.CustomizeBallType);
    }

    public void OnCloseUI()
    {
        MonoSingleton<UIManager>.instance.Remove<MissionSodaConditionUI>();
    }
}
