/*
 * Pre-game popup for a challenge. SetInfo fills the title and clear-condition text from the
 * ChallengeUI table and ChallengeManager's stage for the given type, and for normal challenges
 * shows the reward ball's sprite. Play starts the time-out challenge and closes the popup. Close
 * ends the in-game challenge and returns to ChallengeUI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayChallengeUI : MonoBehaviour
{
    public GameObject etc;
    public Image ballImage;

    public Text clearConditionText;
    public Text titleText;

    public void SetInfo(ChallengeGameType _Type)
    {
        // The ball image and the etc object are mutually exclusive: only CGT_Normal shows the
        // ball.
        ballImage.gameObject.SetActive(_Type == ChallengeGameType.CGT_Normal);
        etc.SetActive(_Type != ChallengeGameType.CGT_Normal);

        GameData.ChallengeDetailInfo detail = MonoSingleton<ChallengeManager>.instance.GetChallengeDetailInfo(_Type);

        // A ChallengeUI row for _Type must exist, because every branch below reads
        // ClearConditionText from it.
        cChallengeUI cChallengeUI = MonoSingleton<DataTableManager>.instance.ChallengeUI.Find(o => o.ChallengeGameType == _Type);
        switch (_Type)
        {
            case ChallengeGameType.CGT_Normal:
                // The table text is a format string: any {0} in it receives the stage, so stage 3
                // puts 3 in its place.
                clearConditionText.text = string.Format(cChallengeUI.ClearConditionText, detail.stage);
                break;

            case ChallengeGameType.CGT_TimeOut:
                // The time-out row is found by the current stage, and its TimeOutSec fills the {0}
                // slot. A matching row must exist.
                cTimeOutChallenge cTimeOutChallenge = MonoSingleton<DataTableManager>.instance.TimeOutChallenge.Find(o => o.Stage == detail.stage);
                clearConditionText.text = string.Format(cChallengeUI.ClearConditionText, cTimeOutChallenge.TimeOutSec);
                break;


            default:
                clearConditionText.text = cChallengeUI.ClearConditionText;
                break;
        }

        titleText.text = $"Challenge {detail.stage}";


        // Picks the CCT_Challenge ball whose ConditionNum equals the stage of
        // GameData.challengeInfo.currentType. The lookup runs for every type, but the result is
        // read only for CGT_Normal, where a match must exist.
        cCustomize_Ball cCustomize_Ball = MonoSingleton<DataTableManager>.instance.Customize_Ball.Find(o => o.CumstomizeConditionType == CumstomizeConditionType.CCT_Challenge && o.ConditionNum == MonoSingleton<ChallengeManager>.instance.GetChallengeDetailInfo(GameData.challengeInfo.currentType).stage);

        if (_Type == ChallengeGameType.CGT_Normal)
            ballImage.sprite = GameUtils_Ball.GetBallSprite(cCustomize_Ball.CustomizeBallType);
    }

    public void OnCloseUI()
    {
        // Ends the running in-game challenge before showing ChallengeUI again and removing this
        // popup.
        MonoSingleton<UIManager>.instance.Get<ChallengeIngameUI>().EndGame();

        MonoSingleton<UIManager>.instance.Get<ChallengeUI>().gameObject.SetActive(true);
        MonoSingleton<UIManager>.instance.Remove<PlayChallengeUI>();
    }

    public void OnPlay()
    {
        MonoSingleton<ChallengeManager>.instance.StartTimeOutChallenge();
        MonoSingleton<UIManager>.instance.Remove<PlayChallengeUI>();
    }
}
