/*
 * Shows the success screen for the current challenge. On start it marks the stage cleared, grants
 * the type's reward, then clears the current type and notifies listeners. Normal challenges start
 * the wait before the next one and unlock a ball; other types pay the stage's fish reward. Closing
 * ends the in-game screen, and OnEquip equips the unlocked ball first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompletedChallengeUI : MonoBehaviour
{
    public Text getFishCountText;

    public GameObject normalChallenge;
    public GameObject etcChallange;

    public Image ballImage;
    /// <summary>
    /// Set only for Normal challenges; OnEquip reads it.
    /// </summary>
    cCustomize_Ball ball;
    private void Start()
    {
        StartCoroutine( Effect() );
        MonoSingleton<ChallengeManager>.instance.StopTimeOutChallenge();
        GameData.ChallengeDetailInfo info = MonoSingleton<ChallengeManager>.
            instance.GetChallengeDetailInfo( GameData.challengeInfo.currentType );

        GameUtils_Common.SetActive( false, normalChallenge, etcChallange );
        // The stage is marked here, before the type is reset, since the lookup uses currentType.
        info.clear = true;
        int etcGetFishCount = 0;
        switch ( GameData.challengeInfo.currentType )
        {
            case ChallengeGameType.CGT_Normal:
                GameUtils_Common.SetActive( true, normalChallenge );
                cNormalChallenge normal = MonoSingleton<DataTableManager>.instance.NormalChallenge.
                    Find( o => o.Stage == info.stage );

                // The next Normal challenge waits WaitSec from now; ChallengeList counts down to
                // this tick.
                GameData.challengeInfo.remainTick = GameUtils_Common.GetCurTick() +
                    GameUtils_Common.ToTick( normal.WaitSec );

                // The reward ball is the one whose challenge condition number equals the cleared
                // stage.
                ball = MonoSingleton<DataTableManager>.instance.Customize_Ball.Find(
                    o => o.CumstomizeConditionType == CumstomizeConditionType.CCT_Challenge &&
                    o.ConditionNum == info.stage );

                ballImage.sprite = GameUtils_Ball.GetBallSprite( ball.CustomizeBallType );
                MonoSingleton<CustomizeManager>.instance.SetCondition( ball.CustomizeBallType, 1 );
                MonoSingleton<HSNotiManager>.instance.Notify( NotifyType.NT_UpdateWaitChallengeTime );
                break;
            case ChallengeGameType.CGT_TimeOut:
                etcGetFishCount = MonoSingleton<DataTableManager>.instance.
                    TimeOutChallenge.Find( o => o.Stage == info.stage ).RewardFishCount;
                GameUtils_Common.SetActive( true, etcChallange );
                break;
            case ChallengeGameType.CGT_NoGuideLine:
                etcGetFishCount = MonoSingleton<DataTableManager>.instance.
                    NoGuideLineChallenge.Find( o => o.Stage == info.stage ).RewardFishCount;
                GameUtils_Common.SetActive( true, etcChallange );
                break;
            case ChallengeGameType.CGT_Boundce:
                etcGetFishCount = MonoSingleton<DataTableManager>.instance.
                    BounceChallenge.Find( o => o.Stage == info.stage ).RewardFishCount;
                GameUtils_Common.SetActive( true, etcChallange );
                break;
            case ChallengeGameType.CGT_Score:
                etcGetFishCount = MonoSingleton<DataTableManager>.instance.
                    ScoreChallenge.Find( o => o.Stage == info.stage ).RewardFishCount;
                GameUtils_Common.SetActive( true, etcChallange );
                break;
            default:
                break;
        }
        // Normal challenges leave etcGetFishCount at 0. The text adds fish gathered in play: 5
        // gathered plus a reward of 10 shows "Get Fish 15".
        Routine_Wallet.AddFish( true, etcGetFishCount );
        getFishCountText.text = string.Format( "Get Fish {0}", GameData.challengeInfo.getFishCount + etcGetFishCount );

        // currentType is cleared only after every lookup that needs it.
        GameData.challengeInfo.currentType = ChallengeGameType.CGT_None;
        MonoSingleton<HSNotiManager>.instance.Notify( NotifyType.NT_UpdateChallengeInfo );
    }
    private IEnumerator Effect()
    {
        // Waits a frame, then stops and replays every particle system under this screen, inactive
        // ones included, so each starts from the beginning.
        yield return null;
        ParticleSystem[] effects = GetComponentsInChildren<ParticleSystem>( true );
        for ( int i = 0; i < effects.Length; i++ )
        {
            effects[i].Stop();
            effects[i].Play();
        }
    }
    public void OnCloseUI()
    {
        // EndGame runs before this screen is removed.
        MonoSingleton<UIManager>.instance.Get<ChallengeIngameUI>().EndGame();
        MonoSingleton<UIManager>.instance.Remove<CompletedChallengeUI>();
    }
    public void OnEquip()
    {
        MonoSingleton<CustomizeManager>.instance.EquipBall( ball.CustomizeBallType );

        OnCloseUI();
    }
}
