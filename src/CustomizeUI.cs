/*
 * Runs the customization screen. On open it sizes and places each listed scroll area for the
 * current ad state and hides the game's hideable UI. Closing restores that UI and removes the
 * screen. Buying ad removal switches the scroll areas to the no-ads layout while the screen is
 * open. Two buttons open the roulette and play the Ice25 reward ad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomizeUI : HSNotification
{
    /// <summary>
    /// RectTransforms resized on open and after ad removal; only their height and anchored Y
    /// change, and width and X are kept.
    /// </summary>
    public List<RectTransform> scrollRectList = new List<RectTransform>();
    protected override void AwakeTop()
    {
        base.AwakeTop();

        scrollRectList.ForEach(o =>
        {
            var rect = o.rect;
            var posY = 0f;
            var height = 0f;

            // With ads enabled each area is 814.5 tall at Y -238.6. With ads removed it is 940
            // tall at Y -176.
            if (GameData.optionInfo.removeAds == false)
            {
                posY = -238.6f;
                height = 814.5f;
            }
            else
            {
                posY = -176f;
                height = 940;
            }

            o.sizeDelta = new Vector2(o.sizeDelta.x, height);
            o.anchoredPosition = new Vector2(o.anchoredPosition.x, posY);
        });
        // Paired with SetActiveHideUI(true) in OnCloseUI. Closing any other way leaves that UI
        // hidden.
        MonoSingleton<UIManager>.instance.Get<GameUI>().SetActiveHideUI(false);
    }

    public void OnCloseUI()
    {
        GameUtils_Common.SetActive(false, MonoSingleton<UIManager>.instance.Get<GameUI>().pausedPopup);

        MonoSingleton<UIManager>.instance.Remove<CustomizeUI>();
        MonoSingleton<UIManager>.instance.Get<GameUI>().SetActiveHideUI(true);
    }

    public void OnToken()
    {
        MonoSingleton<UIManager>.instance.Add<RouletteUI>();
    }

    public void OnAds()
    {
        MonoSingleton<HSAdsManager>.instance.ViewRewardAds(AdsManager.AdsType.AT_Reward_Ice25);
    }

    internal override void OnBuyRemoveAds()
    {
        base.OnBuyRemoveAds();

        // Applies the same values as the ads-removed branch of AwakeTop.
        scrollRectList.ForEach(o =>
        {
            var rect = o.rect;
            var posY = 0f;
            var height = 0f;

            posY = -176f;
            height = 940;

            o.sizeDelta = new Vector2(o.sizeDelta.x, height);
            o.anchoredPosition = new Vector2(o.anchoredPosition.x, posY);
        });

    }
}
