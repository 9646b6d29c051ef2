/*
 * Shows the failure screen for the current challenge, with the stage's challenge ball for Normal
 * challenges. Giving up or closing removes it and ends the in-game screen; restarting reruns the
 * challenge through ChallengeManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OverChallengeUI : MonoBehaviour
{

    public Text titleText;
    public GameObject etc;
    public GameObject normal;
    public Image ballImage;
    // Use this for initialization
    void Start()
    {
        MonoSingleton<BasketManager>.instance.SetFace( Basket.FaceType.Angry );
        MonoSingleton<ChallengeManager>.instance.StopTimeOutChallenge();
        GameUtils_Common.SetActive( false, etc, normal );
        // Reads currentType, which EndGame later resets, so this must run before giving up.
        if ( GameData.challengeInfo.currentType == ChallengeGameType.CGT_Normal )
        {
            normal.SetActive( true );

            // Looks up the ball whose challenge condition number is the failed stage.
            cCustomize_Ball ball = MonoSingleton<DataTableManager>.instance.Customize_Ball.Find(
                o => o.CumstomizeConditionType == CumstomizeConditionType.CCT_Challenge &&
                o.ConditionNum == MonoSingleton<ChallengeManager>.instance.GetChallengeDetailInfo(
                    GameData.challengeInfo.currentType ).stage );

            ballImage.sprite = GameUtils_Ball.GetBallSprite( ball.CustomizeBallType );
        }
        else
        {
            etc.SetActive( true );
        }
        GameData.ChallengeDetailInfo info = MonoSingleton<ChallengeManager>.
            instance.GetChallengeDetailInfo( GameData.challengeInfo.currentType );

        titleText.text = string.Format( "Challenge {0} Failed", info.stage );
    }

    public void OnGiveUp()
    {
        MonoSingleton<UIManager>.instance.Remove<OverChallengeUI>();
        MonoSingleton<UIManager>.instance.Get<ChallengeIngameUI>().EndGame();
    }
    public void OnRestart()
    {
        MonoSingleton<ChallengeManager>.instance.RestartFromPopup();
        MonoSingleton<UIManager>.instance.Remove<OverChallengeUI>();
    }

    public void OnCloseUI()
    {
        OnGiveUp();
    }
}
