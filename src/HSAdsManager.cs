/*
 * Decides when reward and full-screen ads are shown and applies ad rewards. Full-screen ads follow
 * a cooldown stored in GameData.optionInfo and the remove-ads option. In both skipped cases the
 * closed handler still runs, so callers waiting on the ad continue. The internal On... overrides
 * are reached by name through HSNotiManager.Notify.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static AdsManager;
using static HSNotification;

public class HSAdsManager : MonoSingleton<HSAdsManager>
{
    public GameObject editorBanner;
    public IEnumerator moveScene;

    public void ViewRewardAds(AdsManager.AdsType _Type)
    {
        cAds adsData = MonoSingleton<DataTableManager>.instance.Ads.Find(_Is =>
        {
            return _Is.AdsType == _Type;
        });

        MonoSingleton<AdsManager>.instance.View(_Type);
    }

    public void ViewFullAds(AdsManager.AdsType _Type)
    {
        // 아직 광고 볼 시간이 안 됐으면 광고를 닫은 것으로 처리
        if (GameData.optionInfo.lastViewFullAdsTick > GameUtils_Common.GetCurTick())
        {
            // 매번 이벤트 초기화 해줌
            MonoSingleton<AdsManager>.instance.HandleInterstitialClosed(null, null, _Type);
            long tick = GameData.optionInfo.lastViewFullAdsTick - GameUtils_Common.GetCurTick();
            Debug.Log(GameUtils_Common.GetLog("광고 볼 시간 안 됐음", GameUtils_Common.ToSec(tick)));
            return;
        }

        // The cooldown restarts even when ads are removed.
        GameData.optionInfo.lastViewFullAdsTick = GameUtils_Common.GetCurTick() + GameUtils_Common.ToTick(GameConst.intervalFullAds);
        Debug.Log(GameUtils_Common.GetLog("광고 볼 시간 초기화됐음 removeads : ", GameData.optionInfo.removeAds));

        if (GameData.optionInfo.removeAds)
        {
            MonoSingleton<AdsManager>.instance.HandleInterstitialClosed(null, null, _Type);
        }
        else
        {
            MonoSingleton<AdsManager>.instance.View(_Type);
        }
    }

    /// <summary>
    /// Plays one ice effect every 0.03 s for each unit of the reward. Each CreateIce call passes
    /// _Added, so each one credits one ice when its animation ends.
    /// </summary>
    private IEnumerator IceCoroutine(long _Count)
    {
        // 차감될 개수마다 파편 튀는 연출
        for (int i = 0; i < _Count; i++)
        {
            GameObject ui = MonoSingleton<UIManager>.instance.GetExceptOk();
            MonoSingleton<GameManager>.instance.CreateIce(ui, 300, true, true); // 로직 무관
            yield return new WaitForSeconds(0.03f);
        }
    }

    public void SetEditorBanner()
    {
    }

    /// <summary>
    /// Looks the banner up by name on first use and caches it afterward.
    /// </summary>
    private GameObject GetEditorBanner()
    {
        if (editorBanner == null)
        {
            editorBanner = GameObject.Find("EditorBannerUI");
        }

        return editorBanner;
    }

    #region Notify 호출 시

    internal override void OnBuyRemoveAds()
    {
        // After the base handling, the banner ad is closed.
        base.OnBuyRemoveAds();

        MonoSingleton<AdsManager>.instance.CloseBanner(AdsManager.AdsType.AT_Banner);
    }

    internal override void OnRewardEmpty(AdsType _AdsType)
    {
        // Shows string 1 from the string table in an OK popup.
        string str = MamaString.Get(1);

        // 네트워크 상태 안 좋송, 띄우기
        MonoSingleton<UIManager>.instance.Add<OkUI>().Set(str);
    }


    internal override void OnRewardSuccess(AdsType _AdsType)
    {
        cAds adsData = MonoSingleton<DataTableManager>.instance.Ads.Find(_Is =>
        {
            return _Is.AdsType == _AdsType;
        });

        // Reward types without a case are ignored.
        switch (_AdsType)
        {
            case AdsType.AT_Reward_Ice25:
                StartCoroutine(IceCoroutine(adsData.Value));
                break;
            case AdsType.AT_Reward_DecreaseChallengeWaitTime:
                // Cuts the challenge wait by the table value and clamps at zero. A reduction
                // larger than the time left gives 0.
                GameData.challengeInfo.remainTick -= GameUtils_Common.ToTick(adsData.Value);
                GameData.challengeInfo.remainTick = GameData.challengeInfo.remainTick < 0 ? 0 : GameData.challengeInfo.remainTick;
                MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateWaitChallengeTime);
                break;
        }
    }

    #endregion
}
