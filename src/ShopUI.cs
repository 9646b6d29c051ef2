/*
 * Shop screen whose buttons show a rewarded ad for ice, start the ice or remove-ads purchase
 * through BillingManager, or close the screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopUI : MonoBehaviour
{
	public void OnSomeIceAds()
	{
		MonoSingleton<HSAdsManager>.instance.ViewRewardAds(AdsManager.AdsType.AT_Reward_Ice25);
	}

	public void OnBuyIce()
	{
		MonoSingleton<BillingManager>.instance.Billing(BillingManager.ProductNameType.Ice1000, null);
	}

	public void OnBuyRemoveAds()
	{
		MonoSingleton<BillingManager>.instance.Billing(BillingManager.ProductNameType.RemoveAds, null);
	}

	public void OnCloseUI()
	{
		MonoSingleton<UIManager>.instance.Remove<ShopUI>();
	}
}
