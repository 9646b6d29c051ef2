// A miss, pickups, the super guide line, pause and the best score, and the rules of ScoreManager, UIManager and
// GameUtils_Common.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameFlowTests : GameTest
{
	/// <summary>A drag that throws the ball up and to the left, away from the upper basket at the start.</summary>
	static readonly Vector2 Wrong = new Vector2(100, -150);

	static GameUI UI => Screen<GameUI>();
	static Ball Ball => MonoSingleton<GameManager>.instance.ball;
	static Vector3 Lower => MonoSingleton<BasketManager>.instance.GetLowerBasket().transform.position;

	[Fact]
	public void AMissRetriesAtTheStartThenOffersOneMoreThroughAnAdThenEndsTheGame()
	{
		LaunchWithAds();
		Throw(Wrong, 4);
		Assert.Equal(new[] { "GameUI" }, Screens());
		Assert.Equal(Ball.BallState.BS_READY, Ball.GetBallState());
		Assert.Equal((Vector3)GameConst.Basket0Pos, Ball.transform.position);

		Drag(Wrong); // a ball still flying after 10 s (by the wall clock) offers a retry
		typeof(Ball).GetField("startFlyTick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Ball, GameUtils_Common.GetCurTick() - GameUtils_Common.ToTick(11));
		Run(0.1f);
		Assert.Equal(new[] { "GameUI", "OkUI" }, Screens());
		Tap("OkButton");
		Assert.Equal(new[] { "GameUI" }, Screens());
		Assert.Equal((Vector3)GameConst.Basket0Pos, Ball.transform.position);

		Throw(GoalDrag);
		long score = GameData.inGameInfo.score;
		Throw(Wrong, 4);
		Assert.Equal(new[] { "GameUI", "OnemoreUI" }, Screens());
		Assert.True(Screen<OnemoreUI>().slider.value > 0.9f);
		Tap("ViewAdsButton");
		Assert.Equal(new[] { "GameUI" }, Screens());
		Assert.Equal(Ball.BallState.BS_READY, Ball.GetBallState());
		Assert.Equal(Lower, Ball.transform.position);
		Assert.Equal(score, GameData.inGameInfo.score);

		Throw(Wrong, 4);
		Assert.True(UI.gameOverPopup.activeSelf);
		GameData.optionInfo.lastViewFullAdsTick = 0; // the last full-screen ad was long ago
		Tap("MainMenuButton");
		Assert.True(GameData.optionInfo.lastViewFullAdsTick > GameUtils_Common.GetCurTick()); // one was shown now
		Assert.False(UI.gameOverPopup.activeSelf);
		Assert.True(UI.gameStartPopup.activeSelf);
		Assert.Equal(0, GameData.inGameInfo.score);
		Assert.Equal((Vector3)GameConst.Basket0Pos, Ball.transform.position);
		NoErrors();
	}

	[Fact]
	public void IceAboveABasketCreditsTheWalletWithTheBonusMultiplierAndTheMission()
	{
		Launch();
		GameData.bonusInfo.viewAD = true; // the x2 ice bonus, watched just now
		GameData.bonusInfo.startViewADTick = GameUtils_Common.GetCurTick();
		GameData.bonusInfo.nextBonusType = BonusType.BT_X4;
		Random.InitState(4); // the next stage is an ice stage
		Throw(GoalDrag);
		var ice = Object.FindObjectOfType<Ice>();
		Assert.Equal("Ice2(Clone)", ice.name);
		Assert.Equal(MonoSingleton<BasketManager>.instance.GetUpperBasket().transform.position.y + 2, ice.transform.position.y, 2);

		Throw(new Vector2(160, -300), 4); // through the ice
		Assert.Null(Object.FindObjectOfType<Ice>());
		Assert.Equal(2, GameUtils_Wallet.GetResource(ResourceType.RT_Ice));
		Assert.Equal(2, GameData.missionInfo.infoList.Find(m => m.missionType == MissionType.MT_TotalIce).value);
		Assert.Equal("2", UI.GetComponentInChildren<ResourceUI>().iceText.text);
		NoErrors();
	}

	[Fact]
	public void ABarrierStageOffersTheSuperGuideLineThroughAnAdSpentOneAShot()
	{
		LaunchWithAds();
		Assert.False(App.Tap("RequestSuperGuideLineButton"));
		Random.InitState(17); // the next stage has a vertical barrier between the baskets
		Throw(GoalDrag);
		// A drag held toward the barrier: the guide line runs through it, the super guide line turns at it.
		float barrier = MonoSingleton<BarrierManager>.instance.vertical.transform.position.x;
		Assert.Contains(HeldGuide(), m => m.x < barrier);
		Tap("RequestSuperGuideLineButton");
		Assert.All(HeldGuide(), m => Assert.True(m.x > barrier));
		Assert.Equal(GuideLineType.GLT_Super, GameData.inGameInfo.guideLineType);
		Assert.Equal(3, UI.superGuideLineList.Count(g => g.activeSelf));
		Assert.False(UI.superGuideLine.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		Throw(Wrong);
		Assert.Equal(2, GameData.inGameInfo.remainSuperGuideLineCount);
		Assert.Equal(2, UI.superGuideLineList.Count(g => g.activeSelf));
		NoErrors();
	}

	/// <summary>The guide line's markers while a drag toward the upper left is held; then the finger goes back and lifts without a throw.</summary>
	static Vector3[] HeldGuide()
	{
		App.Press(new Vector2(400, 400));
		App.Press(new Vector2(500, 120));
		Run(0.1f);
		var guide = MonoSingleton<GameManager>.instance.m_trajectory.transform;
		var markers = Enumerable.Range(0, guide.childCount).Select(i => guide.GetChild(i).position).ToArray();
		App.Press(new Vector2(400, 400));
		Run(0.1f);
		App.Release();
		return markers;
	}

	[Fact]
	public void TheAppPausesMidThrowAndTheStartScreenAsksBeforeQuitting()
	{
		Launch();
		Drag(GoalDrag);
		Run(0.3f);
		var at = Ball.transform.position;
		Engine.Pause(true);
		Assert.True(UI.pausedPopup.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Engine.Pause(false);
		Run(1);
		Assert.Equal(at, Ball.transform.position);
		Tap("RestartButton");
		Run(3);
		Assert.False(UI.pausedPopup.activeSelf);
		Assert.Equal(1, GameData.inGameInfo.stage);

		Launch();
		App.Escape();
		Assert.Equal(new[] { "GameUI", "OkCancelUI" }, Screens());
		Assert.Equal(MamaString.Get(2), Screen<OkCancelUI>().explainText.text);
		Assert.False(Application.quitRequested);
		Tap("OkButton");
		Assert.True(Application.quitRequested);
		NoErrors();
	}

	[Fact]
	public void ANewRecordShowsBestScoreUIAndIsReportedToTheLeaderboardOnSave()
	{
		Launch();
		GameData.inGameInfo.bestScore = GameData.inGameInfo.score = 100000; // a game level with the saved best
		GameData.inGameInfo.viewBestScoreEffect = false;
		Throw(GoalDrag, 1.5f);
		Assert.True(GameData.inGameInfo.bestScore > 100000);
		Assert.Equal(new[] { "GameUI", "BestScoreUI" }, Screens());
		Assert.True(UI.bestScore.gameObject.activeSelf);
		Run(2);
		Assert.Equal(new[] { "GameUI" }, Screens());

		Engine.Pause(true); // the app saves
		long top = 0;
		MonoSingleton<GPGSManager>.instance.LordLeaderboardScores("YOUR_LEADERBOARD_ID", s => top = s.Max(x => x.value));
		Assert.Equal(GameData.inGameInfo.bestScore, top);
		NoErrors();
	}

	[Fact]
	public void ScoreManagerScoresStreaksBouncesRimsAndTheChallengeModes()
	{
		Launch();
		var scores = MonoSingleton<ScoreManager>.instance;
		long Goal()
		{
			long before = GameData.inGameInfo.score;
			scores.Goal(Vector3.zero);
			return GameData.inGameInfo.score - before;
		}
		// A clean shot scores its streak plus one, up to 10; bounces score one each plus one; a rim touch 1.
		Assert.Equal(new long[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 10 }, Enumerable.Range(0, 10).Select(_ => Goal()));
		for (int i = 0; i < 3; i++) scores.AddBumpedScore();
		Assert.Equal(4, Goal());
		Assert.Equal(2, Goal());
		GameData.inGameInfo.basketBumped = true;
		Assert.Equal(1, Goal());
		Assert.False(GameData.inGameInfo.basketBumped);
		Assert.Equal(2, Goal());

		MonoSingleton<UIManager>.instance.Add<ChallengeIngameUI>("Challenge");
		var challenge = GameData.challengeInfo;
		challenge.challengeState = true;
		challenge.currentType = ChallengeGameType.CGT_Boundce;
		challenge.bounceCount = 2;
		Goal();
		Goal();
		Assert.Equal(2, challenge.totalBounceCount);
		Assert.Equal(0, challenge.bounceCount);

		// The score challenge: a clean shot its streak plus one (up to 10), bounces their count plus one, a rim touch 1.
		challenge.currentType = ChallengeGameType.CGT_Score;
		Goal();
		challenge.scoreBounce = 2;
		Goal();
		GameData.inGameInfo.basketBumped = true;
		Goal();
		Assert.Equal(2 + 3 + 1, challenge.totalScore);
		challenge.perfectScore = 12;
		Goal();
		Assert.Equal(6 + 10, challenge.totalScore);
		Assert.Equal(2 + 3 + 4 + 5 + 6 + 7 + 8 + 9 + 10 + 10 + 4 + 2 + 1 + 2, GameData.inGameInfo.score);
		NoErrors();
	}

	[Fact]
	public void UIManagerStacksScreensAndEscapePopsPausesResumesOrAsksToQuit()
	{
		Launch();
		var ui = MonoSingleton<UIManager>.instance;
		ui.Add<OkUI>().Set("first");
		ui.Add<OkUI>().Set("second");
		Assert.Equal("first", ui.Get<OkUI>().explainText.text);
		ui.Remove<OkUI>();
		Run(App.FrameTime);
		Assert.Equal(new[] { "GameUI", "OkUI" }, Screens());
		Assert.Equal("first", ui.Get<OkUI>().explainText.text);
		ui.Remove<OkUI>();
		bool ok = false;
		ui.Add<OkCancelUI>().Set("sure?", "Sure", "Later", () => ok = true);
		Tap("OkButton");
		Assert.True(ok);
		Assert.Equal(new[] { "GameUI" }, Screens());

		var menu = UI.activeFalseOpenOtherUI[0];
		Tap("SettingButton");
		Assert.False(menu.activeSelf);
		App.Escape(); // pops the top screen through its OnCloseUI
		Assert.Equal(new[] { "GameUI" }, Screens());
		Assert.True(menu.activeSelf);
		ui.Remove(); // never the last one
		Assert.Equal(new[] { "GameUI" }, Screens());

		ui.Add<ChallengeIngameUI>("Challenge");
		ui.Remove(); // its OnCloseUI opens the pause popup; the in-game screen stays
		Run(App.FrameTime);
		Assert.Equal(new[] { "GameUI", "PauseChallengeUI", "ChallengeIngameUI" }, Screens());

		Launch();
		App.Escape(); // on the start screen: the quit prompt
		Assert.Equal(new[] { "GameUI", "OkCancelUI" }, Screens());
		Tap("NoButton");
		Assert.Equal(new[] { "GameUI" }, Screens());
		Throw(GoalDrag);
		App.Escape(); // in play: pause
		Assert.True(UI.pausedPopup.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		App.Escape(); // paused: resume
		Assert.False(UI.pausedPopup.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		NoErrors();
	}

	[Fact]
	public void CommonUtilsConvertSecondsTicksTimeTextsAndColours()
	{
		Assert.Equal(900000000, GameUtils_Common.ToTick(90));
		Assert.Equal(2, GameUtils_Common.ToSec(25000000));
		string Text(long sec) => GameUtils_Common.ToTimeText(GameUtils_Common.ToTick(sec));
		Assert.Equal(new[] { "1:2:5", "1:5", "9", "1:0:0" }, new[] { Text(3725), Text(65), Text(9), Text(25 * 3600) });
		Assert.StartsWith("0  , System.Int32\n  , \n", GameUtils_Common.GetMember(new CloudTestClass())); // testString is null
		Color32 c = GameUtils_Common.ToColor("FF8000");
		Assert.Equal((255, 128, 0, 255), (c.r, c.g, c.b, c.a));
	}
}
