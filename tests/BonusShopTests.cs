// The bonus game, the shop and the settings, and the rules of BonusManager, HSAdsManager.ViewFullAds,
// BillingManager and Routine_Wallet.UseResource.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class BonusShopTests : GameTest
{
	/// <summary>
	/// BonusManager singleton whose Init, NextBonus and getters the state test calls directly,
	/// apart from any screen.
	/// </summary>
	static BonusManager Bonus => MonoSingleton<BonusManager>.instance;
	/// <summary>
	/// Saved bonus record: SetBonus writes its four fields and every bonus test reads its results
	/// back from here.
	/// </summary>
	static GameData.BonusInfo Info => GameData.bonusInfo;
	static long Now => GameUtils_Common.GetCurTick();
	/// <summary>
	/// Converts seconds to ticks, so a time window can be checked against a tick difference such as
	/// Info.nextTick - Now.
	/// </summary>
	static long Sec(long s) => GameUtils_Common.ToTick(s);
	static long Ice => GameUtils_Wallet.GetResource(ResourceType.RT_Ice);

	/// <summary>What the game prints while the action runs.</summary>
	static string Log(Action action) => string.Join("\n", Logged(action));

	/// <summary>
	/// Exactly one entry of GameUI.bonusList must be active: Single throws when none or several
	/// are, which fails the test. The name of that entry is the bonus the screen offers.
	/// </summary>
	static string ShownBonus() => Screen<GameUI>().bonusList.Single(b => b.activeSelf).name;

	/// <summary>
	/// Sets all four saved bonus fields together so each case starts from a known state. Left at
	/// their defaults, viewAD and startViewADTick mean no ad is running.
	/// </summary>
	static void SetBonus(BonusType type, long nextTick, bool viewAD = false, long startViewADTick = 0)
	{
		Info.nextBonusType = type;
		Info.nextTick = nextTick;
		Info.viewAD = viewAD;
		Info.startViewADTick = startViewADTick;
	}

	[Fact]
	public void TheFreeBonusGamePaysIceAndFishAndOneMoreComesThroughAnAd()
	{
		LaunchWithAds();
		Assert.Equal("BonusGame1", ShownBonus());
		Tap("BonusGameButton");
		Assert.Equal(new[] { "GameUI", "BonusGameUI" }, Screens());
		// Drags down and waits 1.5 s per try until the result screen opens. The cap of 20 keeps a
		// game that never ends from looping forever: the NotNull check below then fails instead.
		for (int i = 0; i < 20 && Screen<ResultBonusGameUI>() == null; i++)
		{
			Drag(new Vector2(0, -200));
			Run(1.5f);
		}
		var result = Screen<ResultBonusGameUI>();
		Assert.NotNull(result);
		Run(2);
		// The texts read "+ n": Substring(2) drops the "+ " that the fish text below is also
		// checked against.
		long paid = long.Parse(result.iceText.text.Substring(2));
		Assert.InRange(paid, 10, 30);
		Assert.True(Ice > paid, "the hits drop ice too");
		Assert.Equal("+ " + GameUtils_Wallet.GetResource(ResourceType.RT_Fish), result.fishText.text);
		Assert.True(result.onemoreButton.activeSelf);
		Assert.False(result.endButton.activeSelf);
		Assert.Equal(BonusType.BT_X2, Info.nextBonusType);
		// After the free game the state becomes x2, and its next tick is 28800 s out less the time
		// the run took. The window allows up to 100 s of that.
		Assert.InRange(Info.nextTick - Now, Sec(28700), Sec(28800));

		// One more restarts the bonus game on top of the game screen.
		Tap("OnemoreButton");
		Run(0.1f);
		Assert.Equal(new[] { "GameUI", "BonusGameUI" }, Screens());
		NoErrors();
	}

	[Fact]
	public void AnAdPaysTheIceMultipliersWithTheirCountdownUpToTheWaitState()
	{
		LaunchWithAds();
		// Puts x2 an hour ahead, and the notify makes the game screen show the new state.
		SetBonus(BonusType.BT_X2, Now + Sec(3600));
		MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateBonus);
		var ui = Screen<GameUI>();
		// Each tap pays the shown multiplier and moves to the next state. Run(1.1f) lets the
		// one-second countdown tick once, so it reads 59 or a little less of the 60 s that the
		// multiplier lasts.
		foreach (var (multiplier, next) in new[] { (2, "BonusX4"), (4, "BonusX6"), (6, "BonusWait") })
		{
			Tap("BonusGameButton");
			Run(1.1f);
			Assert.Equal(next, ShownBonus());
			Assert.Equal("X" + multiplier, ui.remainBonusText.text);
			Assert.Equal("item_ice" + multiplier, ui.remainBonusImage.sprite.name);
			Assert.True(ui.remainBonusTime.activeSelf);
			Assert.InRange(int.Parse(ui.remainBonusTimeText.text), 50, 59);
			Assert.Equal(multiplier, Bonus.GetIceValue());
		}
		// After the three taps the next free game is still just under an hour away.
		Assert.StartsWith("Next bonus in 59:", ui.remainText.text);
		// The wait state offers nothing: tapping it leaves the state unchanged.
		Tap("BonusGameButton");
		Assert.Equal(BonusType.BT_Wait, Info.nextBonusType);

		// Backdating the ad start by 60 s spends the multiplier's time. The next timer tick ends
		// it, shows x2 again and drops the ice value back to 1.
		Info.startViewADTick = Now - Sec(60);
		Run(1.1f);
		Assert.False(ui.remainBonusTime.activeSelf);
		Assert.Equal("BonusX2", ShownBonus());
		Assert.Equal(1, Bonus.GetIceValue());
		NoErrors();
	}

	[Fact]
	public void TheShopPaysIceForAnAdAndPurchasesAreAnsweredUnpaid()
	{
		LaunchWithAds();
		Tap("ShopButton");
		Assert.Equal(new[] { "GameUI", "ShopUI" }, Screens());
		// Both purchases are made inside one log capture. Each logs its own "no payment made"
		// line, and n PaymentDeclined lines split the log into n + 1 pieces, hence the minus one.
		var log = Log(() => { Tap("BuyIceButton"); Tap("BuyRemoveAdsButton"); });
		Assert.Contains("purchase of ice_1000: no payment made", log);
		Assert.Contains("purchase of remove_ads: no payment made", log);
		Assert.Equal(2, log.Split("PaymentDeclined").Length - 1);
		Assert.Equal(0, Ice);
		Assert.False(GameData.optionInfo.removeAds);

		// The free-ice ad pays 25 ice once it has run and hides its button on the game screen.
		Tap("SomeIceAdsButton");
		Run(3);
		Assert.Equal(25, Ice);
		Assert.False(Screen<GameUI>().someIceButton.activeSelf);
		NoErrors();
	}

	[Fact]
	public void SettingsToggleSoundVibrationAndMusicAndOfferRemoveAds()
	{
		Launch();
		Tap("SettingButton");
		var ui = Screen<SettingUI>();
		Assert.True(ui.volumeToggle.isOn && ui.vibrateToggle.isOn && ui.bgmToggle.isOn);
		var sound = MonoSingleton<SoundManager>.instance;

		// Turning sound off zeroes both the saved volume and AudioListener.volume. Turning music
		// off zeroes every music source.
		App.Flip("SoundToggle");
		Assert.Equal(0, GameData.optionInfo.volume);
		Assert.Equal(0, AudioListener.volume);
		App.Flip("VibrateToggle");
		Assert.False(GameData.optionInfo.vibrate);
		App.Flip("BGMToggle");
		Assert.False(GameData.optionInfo.bgm);
		Assert.All(sound.bgmScourceList, s => Assert.Equal(0, s.volume));
		// Sound on again restores the listener volume to 1 but starts no source. The looped play
		// that follows shows that playback still works.
		App.Flip("SoundToggle");
		Assert.Equal(1, AudioListener.volume);
		Assert.DoesNotContain(sound.sourceList, s => s.isPlaying);
		sound.Play(SoundType.ST_Goal, true);
		Assert.Contains(sound.sourceList, s => s.isPlaying && s.loop);

		// Settings' remove-ads button uses the same declined purchase path, so the flag stays
		// false and the button stays usable.
		Assert.Contains("purchase of remove_ads: no payment made", Log(() => Tap("RemoveAdsButton")));
		Assert.True(ui.removeAdsButton.interactable);
		NoErrors();
	}

	[Fact]
	public void BonusManagerCyclesItsStates()
	{
		Launch();
		long later = Now + Sec(3600);
		// Init for each saved state: none, no next tick or a past one start at the free game; a spent multiplier ends.
		foreach (var (type, tick) in new[] { (BonusType.BT_None, later), (BonusType.BT_X4, 0L), (BonusType.BT_Wait, Now - 1) })
		{
			// Each of the three saved states (none, a cleared tick, a past tick) comes out of Init
			// as the free game with no next tick.
			SetBonus(type, tick);
			Bonus.Init();
			Assert.Equal(BonusType.BT_Game1, Info.nextBonusType);
			Assert.Equal(0, Info.nextTick);
		}
		// An ad started just now is still within its 60 s, so Init keeps the x4 state.
		SetBonus(BonusType.BT_X4, later, true, Now);
		Bonus.Init();
		Assert.Equal(BonusType.BT_X4, Info.nextBonusType);
		// 61 s is past the 60 s that a multiplier lasts, so Init falls back to x2 and clears both
		// ad fields.
		SetBonus(BonusType.BT_X4, later, true, Now - Sec(61));
		Bonus.Init();
		Assert.Equal((BonusType.BT_X2, false, 0L), (Info.nextBonusType, Info.viewAD, Info.startViewADTick));

		// NextBonus: the free game, then x2, x4, x6 and the wait (or the free game once its time has come).
		SetBonus(BonusType.BT_Game1, later, true);
		// From the free game, each NextBonus moves one step, and a fifth call stays at the wait
		// while the next tick is still ahead. Each step clears viewAD.
		foreach (var next in new[] { BonusType.BT_X2, BonusType.BT_X4, BonusType.BT_X6, BonusType.BT_Wait, BonusType.BT_Wait })
		{
			Bonus.NextBonus();
			Assert.Equal(next, Info.nextBonusType);
		}
		Assert.False(Info.viewAD);
		// With the next tick already past, NextBonus from x6 goes straight back to the free game.
		SetBonus(BonusType.BT_X6, Now - 1, true);
		Bonus.NextBonus();
		Assert.Equal((BonusType.BT_Game1, false), (Info.nextBonusType, Info.viewAD));

		// With the ad watched, the state after the one paid for holds its multiplier, keep time and ice prefab.
		foreach (var (type, tick, value, keep, prefab) in new[] {
			(BonusType.BT_X4, later, 2, 60L, "Ice2"), (BonusType.BT_X6, later, 4, 60L, "Ice4"),
			(BonusType.BT_Wait, later, 6, 60L, "Ice6"), (BonusType.BT_Wait, Now - 1, 1, 0L, "Ice1") })
		{
			// An ad started now, so the multiplier of the previous state is live. The last case
			// has a past next tick and pays only the base value.
			SetBonus(type, tick, true, Now);
			Assert.Equal((value, keep, prefab), (Bonus.GetIceValue(), Bonus.GetKeepSec(), Bonus.GetIcePrefabName()));
		}
		// No ad watched: even at x6 the base value, no keep time and the plain prefab apply.
		SetBonus(BonusType.BT_X6, later);
		Assert.Equal((1, 0L, "Ice1"), (Bonus.GetIceValue(), Bonus.GetKeepSec(), Bonus.GetIcePrefabName()));

		// The timer: a spent multiplier ends (EndBonusTime), a past next tick brings the free game back.
		SetBonus(BonusType.BT_X6, later, true, Now - Sec(61));
		// A multiplier 61 s old is ended by the next one-second timer tick, which also hides the
		// countdown on the game screen.
		Run(1.1f);
		Assert.Equal((BonusType.BT_X2, false, 0L), (Info.nextBonusType, Info.viewAD, Info.startViewADTick));
		Assert.False(Screen<GameUI>().remainBonusTime.activeSelf);
		SetBonus(BonusType.BT_Wait, Now - 1, true, Now);
		Run(1.1f);
		Assert.Equal((BonusType.BT_Game1, 0L), (Info.nextBonusType, Info.nextTick));
		NoErrors();
	}

	[Fact]
	public void FullAdsWaitTwoMinutesBetweenShowsAndRemoveAdsSkipsThem()
	{
		LaunchWithAds();
		var ads = MonoSingleton<HSAdsManager>.instance;
		// Tries to show one game-over interstitial and returns what was logged.
		string Show() => Log(() => ads.ViewFullAds(AdsManager.AdsType.AT_Full_NormalGameOver));

		Assert.Contains("NormalGameOver shown", Show());
		// Despite its name, the field holds the next tick at which a full ad may show: 119 to 120
		// s from now.
		long next = GameData.optionInfo.lastViewFullAdsTick;
		Assert.InRange(next - Now, Sec(119), Sec(120));
		// Within that window the ad is skipped and the tick is left as it was.
		Assert.DoesNotContain("NormalGameOver shown", Show());
		Assert.Equal(next, GameData.optionInfo.lastViewFullAdsTick);
		GameData.optionInfo.lastViewFullAdsTick = 0;
		Assert.Contains("NormalGameOver shown", Show()); // an interstitial is used once: a new one was loaded
		GameData.optionInfo.lastViewFullAdsTick = 0;
		// With removeAds set the ad is skipped, yet the two-minute tick is still set.
		GameData.optionInfo.removeAds = true;
		Assert.DoesNotContain("NormalGameOver shown", Show());
		Assert.InRange(GameData.optionInfo.lastViewFullAdsTick - Now, Sec(119), Sec(120));

		// The ad list made by the inspector's context menu holds every type.
		var manager = MonoSingleton<AdsManager>.instance;
		manager.Set();
		// The earlier part left removeAds on. InitAds needs it off to load the game-start
		// interstitial checked below.
		GameData.optionInfo.removeAds = false;
		manager.InitAds();
		Assert.NotNull(manager.adsInfoList.Single(i => i.type == AdsManager.AdsType.AT_Full_GameStart).interstitialAd);
		NoErrors();
	}

	[Fact]
	public void BillingPaysOnlyAProcessedPurchase()
	{
		Launch();
		Tap("SettingButton");
		var billing = MonoSingleton<BillingManager>.instance;
		string answer = null;
		// A request through Billing is answered through the callback. Here it is declined, and no
		// ice arrives.
		billing.Billing(BillingManager.ProductNameType.Ice1000, (ok, message) => answer = ok + " " + message);
		Assert.Equal("False PaymentDeclined", answer);
		Assert.Equal(0, Ice);

		// Hands a product straight to ProcessPurchase, as a completed store purchase would.
		PurchaseProcessingResult Pay(string id) => billing.ProcessPurchase(new PurchaseEventArgs(new Product(id, ProductType.Consumable)));
		Assert.Equal(PurchaseProcessingResult.Complete, Pay("ice_1000"));
		Assert.Equal(1000, GameData.walletInfo.cashIce);
		// Removing ads sets the flag and the PlayerPrefs key. After a frame the settings button is
		// disabled.
		Pay("remove_ads");
		Run(0.1f);
		Assert.True(GameData.optionInfo.removeAds);
		Assert.Equal(1, PlayerPrefs.GetInt("removeAdsKey"));
		Assert.False(Screen<SettingUI>().removeAdsButton.interactable);

		answer = null;
		// With ads already removed, Billing gives no answer through the callback and shows a
		// message in OkUI instead.
		billing.Billing(BillingManager.ProductNameType.RemoveAds, (ok, message) => answer = ok + " " + message);
		Assert.Null(answer);
		Assert.Equal("Ads are already removed.", Screen<OkUI>().explainText.text);

		// Kept for the next launch: the logo goes on to the game with no full-screen ad.
		Engine.Quit();
		Assert.DoesNotContain("GameStart shown", Log(() => { Launch("Logo"); Run(1.5f); }));
		Assert.Equal("Scenes/Basketball", Engine.ActiveScene);
		Assert.True(GameData.optionInfo.removeAds);
		NoErrors();
	}

	[Fact]
	public void UseResourceSpendsFreeFirstAndAShortfallTakesNothing()
	{
		Launch();
		var wallet = GameData.walletInfo;
		(wallet.freeIce, wallet.cashIce, wallet.freeFish) = (30, 50, 1);
		bool paid = false;
		// Free ice is spent first: 40 takes all 30 free and 10 of the 50 cash, leaving 0 and 40.
		Routine_Wallet.UseResource(ResourceType.RT_Ice, 40, ok => paid = ok);
		Assert.Equal((true, 0L, 40L), (paid, wallet.freeIce, wallet.cashIce));

		// 41 is more than the 40 left, so the call answers false, takes nothing and opens the
		// shop.
		Routine_Wallet.UseResource(ResourceType.RT_Ice, 41, ok => paid = ok);
		Assert.Equal((false, 40L), (paid, wallet.cashIce));
		Assert.Equal(new[] { "GameUI", "ShopUI" }, Screens());
		// A fish shortfall takes nothing either, and the shop already open is not opened a second
		// time.
		Routine_Wallet.UseResource(ResourceType.RT_Fish, 2, ok => paid = ok);
		Assert.Equal((false, 1L), (paid, wallet.freeFish));
		Assert.Equal(new[] { "GameUI", "ShopUI" }, Screens());
		NoErrors();
	}
}
