/*
 * Drives one row of the challenge list for the type set on it. Init reads the row's config,
 * decides whether it is locked and fills the clear-progress slider. Normal challenges also run a
 * per-second countdown until the wait after the last clear ends, then raise a notification so
 * Normal rows run Init again. Clicking an open row starts that challenge; clicking a locked Normal
 * row offers a reward ad that shortens the wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeList : HSNotification
{
    public ChallengeGameType type;

    public Slider slider;
    public Image iconImage;
    
    public Text typeText;
    public Text sliderText;
    public Text conditionText;

    // lock인 상태
    public GameObject lockObj;
    // 개방 상태 오브젝트
    public GameObject open;

    /// <summary>
    /// Shown when the config row is not marked Open.
    /// </summary>
    public GameObject notOpen;

    cChallengeUI ui;
    IEnumerator remainTickTimer;

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        ui = MonoSingleton<DataTableManager>.instance.ChallengeUI.
            Find( o => o.ChallengeGameType == type );

        iconImage.sprite = GameUtils_Resource.Load<Sprite>( "Image/Challenge/" + ui.iconSpriteName );
        typeText.text = ui.typeText;
        notOpen.SetActive( !ui.Open );

        long leftTick = GameData.challengeInfo.remainTick - GameUtils_Common.GetCurTick();
        if ( type == ChallengeGameType.CGT_Normal )
        {
            GameUtils_Common.StartCoroutine( true, this, RemainTickTimer(), ref remainTickTimer );
        }
        else
        {
            conditionText.text = string.Format( ui.ConditionText, ui.ConditionNum );
        }

        List<GameData.ChallengeDetailInfo> conditionDetail = GameData.challengeInfo.infoList.FindAll( o => o.type == ui.ConditionChallengeGameType );
        List<GameData.ChallengeDetailInfo> detail = GameData.challengeInfo.infoList.FindAll( o => o.type == type );

        // With no entries for the prerequisite type, the row counts as having no condition;
        // otherwise stage ConditionNum of that type must be cleared.
        bool noCondition = conditionDetail.Count <= 0;
        bool conditionCleared = conditionDetail.Find( o => o.stage == ui.ConditionNum && o.clear ) != null;
        bool waiting = leftTick > 0 && type == ChallengeGameType.CGT_Normal;
        // 클리어 개수
        float clear = detail.FindAll( o => o.clear ).Count;
        // Locked when an unmet prerequisite exists or a Normal row is still waiting; open then
        // follows the lock object's new state.
        GameUtils_Common.SetActive( ( !noCondition && !conditionCleared ) || waiting, lockObj );
        GameUtils_Common.SetActive( !lockObj.activeSelf, open );
        // Cleared fraction of this type's stages: 3 of 4 gives 0.75 and "75%". clear is a float,
        // so this is not integer division.
        slider.value = clear / detail.Count;
        sliderText.text = ( clear / detail.Count ).ToString( "0%" );
    }

    IEnumerator RemainTickTimer()
    {
        while ( true )
        {
            long leftTick = GameData.challengeInfo.remainTick - GameUtils_Common.GetCurTick();
            // Once the wait has passed, notifies and stops; while waiting, the text refreshes
            // every second.
            if ( leftTick < 0 )
            {
                MonoSingleton<HSNotiManager>.instance.Notify( NotifyType.NT_UpdateWaitChallengeTime );
                break;
            }
            else
            {
                string remainTime = GameUtils_Common.ToTimeText( leftTick );
                conditionText.text = string.Format( ui.ConditionText, remainTime );
            }
            yield return new WaitForSeconds( 1 );
        }
    }

    public void OnClick()
    {
        if ( lockObj.activeSelf )
        {
            // Locked rows of other types ignore clicks.
            if ( type == ChallengeGameType.CGT_Normal )
            {
                MonoSingleton<HSAdsManager>.instance.ViewRewardAds( AdsManager.AdsType.AT_Reward_DecreaseChallengeWaitTime );
            }
                
        }
        else
        {
            ChallengeIngameUI ingameUI = MonoSingleton<UIManager>.instance.Add<ChallengeIngameUI>( "Challenge" );
            ingameUI.SetInfo( type );
        }
    }

    internal override void OnUpdateWaitChallengeTime()
    {
        if ( type != ChallengeGameType.CGT_Normal )
        {
            return;
        }
        Init();
    }
    internal override void OnUpdateChallengeInfo()
    {
        Init();
    }
}
