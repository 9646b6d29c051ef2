/*
 * Settings screen. AwakeBody copies the remove-ads, volume, vibration and music state from
 * GameData.optionInfo into the controls. The toggles pass changes on to SoundManager or to
 * optionInfo, and the remove-ads, volume and vibrate notifications re-run AwakeBody so the
 * controls stay in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingUI : HSNotification
{
	public Button removeAdsButton;
	public Toggle volumeToggle, vibrateToggle, bgmToggle;

	protected override void AwakeBody()
	{
		removeAdsButton.interactable = !GameData.optionInfo.removeAds;
		// Volume counts as on only when it is exactly 1.
		volumeToggle.isOn = GameData.optionInfo.volume == 1;
		vibrateToggle.isOn = GameData.optionInfo.vibrate;
		bgmToggle.isOn = GameData.optionInfo.bgm;
	}

	public void OnToggleSound(Toggle _Toggle)
	{
		float vol = _Toggle.isOn ? 1 : 0;
		MonoSingleton<SoundManager>.instance.SetVolume(vol);
		MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateVolume);
	}

	public void OnToggleVibrate(Toggle _Toggle)
	{
		GameData.optionInfo.vibrate = _Toggle.isOn;
		MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateVibrate);
	}

	public void OnToggleBGM(Toggle _Toggle)
	{
		MonoSingleton<SoundManager>.instance.SetBGM(_Toggle.isOn);
	}

	public void OnRemoveAds()
	{
		MonoSingleton<BillingManager>.instance.Billing(BillingManager.ProductNameType.RemoveAds, null);
	}

	/// <summary>
	/// Shows the game screen's hidden interface again before removing this screen.
	/// </summary>
	public void OnCloseUI()
	{
		MonoSingleton<UIManager>.instance.Get<GameUI>().SetActiveHideUI(true);
		MonoSingleton<UIManager>.instance.Remove<SettingUI>();
	}

	internal override void OnBuyRemoveAds()
	{
		base.OnBuyRemoveAds();
		AwakeBody();
	}

	internal override void OnUpdateVolume()
	{
		AwakeBody();
	}

	internal override void OnUpdateVibrate()
	{
		AwakeBody();
	}
}
