/*
 * Offers a continue after game over. A slider drains over GameConst.waitContinueSec, and when it
 * empties the UI closes and falls through to GameUI.OnMainMenu's game-over ad. Watching the
 * AT_Reward_NormalGameContinue reward ad instead removes this UI and retries the game. A separate
 * coroutine disables the animator after stopSec.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnemoreUI : HSNotification
{
    public Slider slider;
    public Image image;
    public Animator animator;
    public float stopSec;

    void Start()
    {
        image.sprite = GameUtils_Ball.GetBallSprite(GameData.customizeInfo.ballCustomizeType);
        StartCoroutine(SliderCoroutine());
        StartCoroutine(NothanksCoroutine());
    }

    private IEnumerator SliderCoroutine()
    {
        long totalTick = GameUtils_Common.ToTick(GameConst.waitContinueSec);
        long endTick = GameUtils_Common.GetCurTick() + totalTick;

        while (true)
        {
            long remainTick = endTick - GameUtils_Common.GetCurTick();

            if (remainTick <= 0)
            {
                OnCloseUI();
                break;
            }

            // The slider shows the remaining fraction, refreshed every GameConst.waitForSecond;
            // for example, 2 s left of 5 s gives 0.4.
            slider.value = (float)remainTick / totalTick;

            yield return new WaitForSeconds(GameConst.waitForSecond);
        }
    }

    private IEnumerator NothanksCoroutine()
    {
        yield return new WaitForSeconds(stopSec);
        animator.enabled = false;
    }

    public void OnViewAds()
    {
        MonoSingleton<HSAdsManager>.instance.ViewRewardAds(AdsManager.AdsType.AT_Reward_NormalGameContinue);
    }

    /// <summary>
    /// Closing, whether by timeout or by a direct call, always leads on to GameUI's game-over ad.
    /// </summary>
    public void OnCloseUI()
    {
        MonoSingleton<UIManager>.instance.Remove<OnemoreUI>();
        MonoSingleton<UIManager>.instance.Get<GameUI>().OnMainMenu();
    }

    internal override void OnRewardSuccess(AdsManager.AdsType _AdsType)
    {
        switch (_AdsType)
        {
            case AdsManager.AdsType.AT_Reward_NormalGameContinue:
                MonoSingleton<UIManager>.instance.Remove<OnemoreUI>();
                MonoSingleton<GameManager>.instance.RetryGame();
                break;

            default:
                break;
        }
    }
}
