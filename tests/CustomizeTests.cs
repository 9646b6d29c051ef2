// Customize, roulette and missions; then the rules of CustomizeManager and MissionManager.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CustomizeTests : GameTest
{
	// CustomizeUI's ClickButtons by index: the balls by group (ice, video, mission, challenge, roulette), then the backgrounds.
	const int Normal2 = 1, Video1 = 3, Mission1 = 4, Challenge1 = 10, Roulette1 = 12, Night = 15;

	static GameData.CustomizeBallInfo Ball(CustomizeBallType t) => GameData.customizeInfo.customizeBallInfoList.Find(o => o.customizeBallType == t);
	static GameData.MissionDetailInfo Mission(MissionType t) => GameData.missionInfo.infoList.Find(o => o.missionType == t);
	static long Ice => GameUtils_Wallet.GetResource(ResourceType.RT_Ice);
	static long Fish => GameUtils_Wallet.GetResource(ResourceType.RT_Fish);

	/// <summary>Saves as the app does when it goes to the background, and launches again.</summary>
	static void Relaunch()
	{
		// Pausing saves, so the next launch reads back what this one changed.
		Engine.Pause(true);
		Launch();
	}

	[Fact]
	public void CustomizeListsEquipWhatIsOwnedAndUnlockEveryWay()
	{
		// Starting from the logo, 4 s bring the game screen up before Customize is opened.
		Launch("Logo");
		Run(4);
		Tap("CustomizeButton");
		var ui = Screen<CustomizeUI>();
		Assert.Equal(14, ui.GetComponentsInChildren<BallList>().Length);
		Assert.Equal(3, ui.GetComponentsInChildren<BGList>().Length);

		GameData.walletInfo.freeIce = 60;
		// 60 ice: the first tap buys the second normal ball for 50, leaving 10. The second tap
		// equips it.
		Tap("ClickButton", Normal2);
		Assert.True(Ball(CustomizeBallType.CBT_Normal_2).have);
		Assert.Equal(10, Ice);
		Tap("ClickButton", Normal2);
		Assert.Equal("ball_normal_2", MonoSingleton<GameManager>.instance.ball.sprite.sprite.name);

		GameData.walletInfo.freeFish = 4;
		// With 4 fish the night background reports 6 more needed. With 10 fish one tap buys it and
		// the next equips it, spending all 10.
		Tap("ClickButton", Night);
		Assert.Equal("6", Screen<OpenThemeConditionUI>().lackCountText.text);
		Tap("CloseUIButton");
		GameData.walletInfo.freeFish = 10;
		Tap("ClickButton", Night);
		Tap("ClickButton", Night);
		Assert.Equal(0, Fish);
		var bg = MonoSingleton<BGManager>.instance.bg.material;
		Assert.Equal((Color)GameUtils_Common.ToColor("0B1D3A"), bg.GetColor("_Color2"));
		Assert.Equal((Color)GameUtils_Common.ToColor("23395B"), bg.GetColor("_Color"));

		Tap("ClickButton", Video1);
		// The video ball needs three ads: one watched moves its progress to 1.
		Assert.Equal("0/3", Screen<VideoSodaConditionUI>().sliderText.text);
		Tap("WatchButton");
		Run(1);
		Assert.Equal(1, Ball(CustomizeBallType.CBT_Video_1).progress);

		Tap("ClickButton", Mission1);
		// Mission ball 1 shows attendance progress: one day of the two that unlock it later.
		Assert.Equal("1/2", Screen<MissionSodaConditionUI>().sliderText.text);
		Tap("CloseUIButton");

		// Challenge and roulette balls lead to their screens instead of being bought.
		Tap("ClickButton", Challenge1);
		Assert.NotNull(Screen<ChallengeUI>());
		Tap("CloseUIButton");
		Tap("ClickButton", Roulette1);
		Assert.NotNull(Screen<RouletteUI>());
		Assert.Equal(new[] { "GameUI", "CustomizeUI", "RouletteUI" }, Screens());
		NoErrors();
	}

	/// <summary>
	/// Every slot gets the same reward, so the prize does not depend on where the wheel stops.
	/// </summary>
	static void Fill(RouletteUI ui, RouletteRewardType type, int value) => ui.list.ForEach(s => s.SetInfo(type, value));

	/// <summary>Runs frames until the wheel stops and the prize is paid.</summary>
	static void SpinOut(RouletteUI ui)
	{
		Run(1);
		// Runs until the wheel slows to 2 or less, capped at 100 half-second steps, then one more
		// second for the prize to be paid.
		for (int i = 0; i < 100 && ui.roulette.angularVelocity > 2; i++) Run(0.5f);
		Run(1);
	}

	[Fact]
	public void RouletteSpinsFreeFirstThenForIceAndPaysFishABallOrTheRefill()
	{
		Launch();
		Tap("CustomizeButton");
		Tap("TokenButton");
		var ui = Screen<RouletteUI>();
		Assert.True(ui.free.activeSelf);
		Fill(ui, RouletteRewardType.RRT_Fish, 3);
		Tap("FreeButton");
		Assert.True(ui.roulette.angularVelocity > 100);
		SpinOut(ui);
		// The fish won also counts towards the total-fish mission.
		Assert.Equal(3, Fish);
		Assert.Equal(3, Mission(MissionType.MT_TotalFish).value);
		Assert.False(ui.free.activeSelf);
		// The free spin is spent, and further spins cost 50 ice.
		Assert.Equal("50 SPIN", ui.payText.text);

		GameData.walletInfo.freeIce = 50;
		Fill(ui, RouletteRewardType.RRT_Ball, 1);
		Tap("PayButton");
		SpinOut(ui);
		Assert.Equal(0, Ice);
		Assert.True(Ball(CustomizeBallType.CBT_Roulette_1).have);
		Assert.Equal("ball_roulette_1", Screen<UnLockedBallUI>().image.sprite.name);
		Tap("CloseUIButton");

		// With both roulette balls now owned, the ball slots turn to fish and an OkUI explains it.
		// Tapping Ok spins again without a second charge, so ice stays at 0 and fish grow.
		Ball(CustomizeBallType.CBT_Roulette_2).have = true;
		GameData.walletInfo.freeIce = 50;
		Fill(ui, RouletteRewardType.RRT_Ball, 1);
		Tap("PayButton");
		SpinOut(ui);
		Assert.All(ui.list, s => Assert.Equal(RouletteRewardType.RRT_Fish, s.type));
		Assert.Equal(MamaString.Get(MamaStringType.ALL_FISH), Screen<OkUI>().explainText.text);
		Tap("OkButton");
		SpinOut(ui);
		Assert.Equal(0, Ice);
		Assert.True(Fish > 3);
		NoErrors();
	}

	[Fact]
	public void PlayCountsTheMissionsAndAnUnlockedMissionBallIsAnnounced()
	{
		Launch();
		Assert.Equal(1, Mission(MissionType.MT_Attend).value);
		// 4 perfect shots plus this throw makes 5, and a best score of 20 feeds the high-score
		// mission.
		Mission(MissionType.MT_PerfectCount).value = 4;
		GameData.inGameInfo.bestScore = 20;
		Throw(GoalDrag);
		Assert.Equal(1, Mission(MissionType.MT_PlayGameCount).value);
		Assert.Equal(5, Mission(MissionType.MT_PerfectCount).value);
		Assert.Equal(20, Mission(MissionType.MT_HighScore).value);
		Assert.True(Ball(CustomizeBallType.CBT_Mission_3).have);
		Assert.True(Ball(CustomizeBallType.CBT_Mission_6).newBall);

		Relaunch();
		Run(0.5f);
		// Each of the two unlocked mission balls is announced with its own popup on the next
		// launch. Announcing clears the new mark.
		Assert.Equal(new[] { "GameUI", "UnLockedBallUI", "UnLockedBallUI" }, Screens());
		Assert.Equal("Make 5 perfect shots", Screen<UnLockedBallUI>().conditionText.text);
		Assert.False(Ball(CustomizeBallType.CBT_Mission_3).newBall);
		NoErrors();
	}

	[Fact]
	public void SetConditionClampsProgressOwnsAtTheConditionAndChallengeBallsAtOnce()
	{
		Launch();
		var manager = MonoSingleton<CustomizeManager>.instance;
		var video = Ball(CustomizeBallType.CBT_Video_1);
		// Progress is clamped to 0..3, and ownership follows it: 5 gives 3 and ownership, -9 gives
		// 0 and takes ownership away.
		manager.SetCondition(CustomizeBallType.CBT_Video_1, 2);
		Assert.Equal((2, false), (video.progress, video.have));
		manager.SetCondition(CustomizeBallType.CBT_Video_1, 5);
		Assert.Equal((3, true), (video.progress, video.have));
		manager.SetCondition(CustomizeBallType.CBT_Video_1, -9);
		Assert.Equal((0, false), (video.progress, video.have));

		var challenge = Ball(CustomizeBallType.CBT_Challenge_2);
		// A challenge ball is owned once its progress reaches 1.
		manager.SetCondition(CustomizeBallType.CBT_Challenge_2, 1);
		Assert.Equal((1, true), (challenge.progress, challenge.have));

		var sunset = GameData.customizeInfo.customizeBGInfoList.Find(o => o.customizeBGType == CustomizeBGType.CBGT_Sunset);
		// Two calls with 19 reach 20 and ownership, so for a background the amounts add up rather
		// than replace.
		manager.SetCondition(CustomizeBGType.CBGT_Sunset, 19);
		Assert.False(sunset.have);
		manager.SetCondition(CustomizeBGType.CBGT_Sunset, 19);
		Assert.Equal((20, true), (sunset.progress, sunset.have));
	}

	[Fact]
	public void MissionManagerKeepsOneEntryPerTypeAttendanceOnceADayAndUnlocksABallOnce()
	{
		Launch();
		var types = Enum.GetValues(typeof(MissionType)).Cast<MissionType>();
		// One entry per mission type, in the enum's order.
		Assert.Equal(types, GameData.missionInfo.infoList.Select(o => o.missionType));
		// A relaunch on the same day leaves attendance at 1.
		Relaunch();
		Assert.Equal(1, Mission(MissionType.MT_Attend).value);

		// Clearing the last day makes the next launch a new day: attendance 2 unlocks mission ball
		// 1. Relaunching again adds nothing and no entries.
		GameData.missionInfo.lastAttendDay = 0;
		Relaunch();
		Assert.Equal(2, Mission(MissionType.MT_Attend).value);
		Assert.True(Ball(CustomizeBallType.CBT_Mission_1).have);
		Relaunch();
		Assert.Equal(2, Mission(MissionType.MT_Attend).value);
		Assert.Equal(types.Count(), GameData.missionInfo.infoList.Count);

		var missions = MonoSingleton<MissionManager>.instance;
		var iceBall = Ball(CustomizeBallType.CBT_Mission_4);
		// Two adds of 10 give 20, and the ball's progress follows the mission value without
		// unlocking.
		missions.AddMissionValue(MissionType.MT_TotalIce, 10);
		missions.AddMissionValue(MissionType.MT_TotalIce, 10);
		Assert.Equal((20L, 20, false), (Mission(MissionType.MT_TotalIce).value, iceBall.progress, iceBall.have));
		// Setting the value to 30 unlocks the ball and marks it new.
		missions.SetMissionValue(MissionType.MT_TotalIce, 30);
		Assert.Equal((30, true, true), (iceBall.progress, iceBall.have, iceBall.newBall));
		iceBall.newBall = false;
		// Once the mark is cleared, a further add keeps the ball and leaves the mark off, so each
		// unlock is announced once.
		missions.AddMissionValue(MissionType.MT_TotalIce, 5);
		Assert.Equal((35, true, false), (iceBall.progress, iceBall.have, iceBall.newBall));
	}
}
