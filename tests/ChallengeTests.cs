// The challenges. Stage 1 of every type holds three baskets: the game's two start baskets and a third mirrored
// above the second, so GoalDrag and its mirror carry the ball from basket to basket.
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class ChallengeTests : GameTest
{
	/// <summary>
	/// Same height as GoalDrag with x flipped. The third basket mirrors the second, so this drag
	/// carries the ball from the second basket to the third.
	/// </summary>
	static readonly Vector2 Mirror = new Vector2(-GoalDrag.x, GoalDrag.y);
	/// <summary>Into the next basket after glancing off its rim (found by scanning drags).</summary>
	static readonly Vector2 RimDrag = new Vector2(-73, -270);
	/// <summary>A higher arc through the fish above the second basket.</summary>
	static readonly Vector2 FishDrag = new Vector2(-75, -290);

	static GameData.ChallengeInfo Info => GameData.challengeInfo;
	static Ball Ball => MonoSingleton<GameManager>.instance.ball;
	static Basket Basket(int i) => MonoSingleton<BasketManager>.instance.challengeBasketList[i];
	static GameData.ChallengeDetailInfo Detail(ChallengeGameType type, int stage) => Info.infoList.Find(d => d.type == type && d.stage == stage);
	/// <summary>
	/// First throws when no list of that type is on the screen, failing the test.
	/// </summary>
	static ChallengeList List(ChallengeGameType type) => Screen<ChallengeUI>().GetComponentsInChildren<ChallengeList>().First(l => l.type == type);

	/// <summary>A sideways throw towards the middle: the ball drops off the field.</summary>
	static void Miss() => Throw(new Vector2(Ball.transform.position.x < 0 ? -150 : 150, 50), 4);

	/// <summary>Opens the list from the game screen, taps the challenge and Play, and waits for its baskets.</summary>
	static ChallengeIngameUI Play(ChallengeGameType type)
	{
		Tap("ChallengeButton");
		Random.InitState(1); // fish: one above the second basket
		// The list's ClickButtons are indexed by the type's value less one.
		Tap("ClickButton", (int)type - 1);
		Tap("PlayButton");
		// One second for the stage's baskets to be placed before the in-game screen is read.
		Run(1);
		return Screen<ChallengeIngameUI>();
	}

	/// <summary>The open screens are the game, the list and these.</summary>
	static void Open(params string[] above) => Assert.Equal(new[] { "GameUI", "ChallengeUI" }.Concat(above), Screens());

	[Fact]
	public void TheListShowsLocksProgressAndTheNormalWaitThatAnAdCuts()
	{
		LaunchWithAds();
		// Stage 1 is cleared and a 600 s wait is set before stage 2 unlocks.
		Detail(ChallengeGameType.CGT_Normal, 1).clear = true;
		Info.remainTick = GameUtils_Common.GetCurTick() + GameUtils_Common.ToTick(600);
		Tap("ChallengeButton");
		Open();
		var normal = List(ChallengeGameType.CGT_Normal);
		var score = List(ChallengeGameType.CGT_Score);
		Assert.True(normal.lockObj.activeSelf);
		// 9:59 rather than 10:00 because a moment passes between setting the tick and reading it.
		Assert.Equal("Next stage in 9:59", normal.conditionText.text);
		// One of the two stages is cleared: 50%.
		Assert.Equal("50%", normal.sliderText.text);
		Assert.True(score.lockObj.activeSelf);
		Assert.Equal("Clear bounce challenge 1 first", score.conditionText.text);
		Assert.False(List(ChallengeGameType.CGT_TimeOut).lockObj.activeSelf);

		Tap("ClickButton", 4); // locked: nothing starts
		Open();
		// The first tap on the locked normal list plays a rewarded ad, taking the wait from about
		// 600 s to about 300 s. The second tap removes the rest of the wait.
		Tap("ClickButton", 0); // a rewarded ad cuts the wait by 300 s
		Assert.Equal("Next stage in 4:59", normal.conditionText.text);
		Tap("ClickButton", 0);
		Assert.False(normal.lockObj.activeSelf);

		// Now unlocked, the tap opens the play popup for the next uncleared stage, 2.
		Tap("ClickButton", 0);
		Open("ChallengeIngameUI", "PlayChallengeUI");
		var play = Screen<PlayChallengeUI>();
		Assert.Equal("Challenge 2", play.titleText.text);
		Assert.Equal("Reach the last basket of stage 2 with three lives", play.clearConditionText.text);
		Assert.Equal("ball_challenge_2", play.ballImage.sprite.name);
		NoErrors();
	}

	[Fact]
	public void ANormalChallengeClearedGivesItsFishAndBall()
	{
		Launch();
		var ui = Play(ChallengeGameType.CGT_Normal);
		Assert.Equal("Challenge 1", ui.titleText.text);
		Assert.Equal(3, ui.lifeList.Count(l => l.activeSelf));
		// The higher arc collects the one fish placed by the seed in Play and lands in the second
		// basket.
		Throw(FishDrag);
		Assert.Same(Basket(1).gameObject, Ball.GetOwnerBasket());
		Assert.Equal(1, GameUtils_Wallet.GetResource(ResourceType.RT_Fish));
		Throw(Mirror);
		Open("ChallengeIngameUI", "CompletedChallengeUI");
		var done = Screen<CompletedChallengeUI>();
		Assert.Equal("Get Fish 1", done.getFishCountText.text);
		Assert.Equal("ball_challenge_1", done.ballImage.sprite.name);
		Assert.True(GameData.customizeInfo.customizeBallInfoList.Find(b => b.customizeBallType == CustomizeBallType.CBT_Challenge_1).have);

		// Equip selects the reward ball and closes back to the list with the challenge ended.
		Tap("EquipButton");
		Assert.Equal(CustomizeBallType.CBT_Challenge_1, GameData.customizeInfo.ballCustomizeType);
		Open();
		Assert.False(Info.challengeState);
		Assert.True(Detail(ChallengeGameType.CGT_Normal, 1).clear);
		Assert.True(List(ChallengeGameType.CGT_Normal).lockObj.activeSelf); // the wait before stage 2
		Assert.Equal("50%", List(ChallengeGameType.CGT_Normal).sliderText.text);
		NoErrors();
	}

	[Fact]
	public void ANormalChallengeEndsAfterThreeFallsAndRestartsOrGivesUp()
	{
		Launch();
		var ui = Play(ChallengeGameType.CGT_Normal);
		// Reaching the second basket first, because a fall from the first basket restarts the
		// challenge without using a life.
		Throw(GoalDrag);
		for (int i = 0; i < 3; i++) Miss();
		Open("ChallengeIngameUI", "OverChallengeUI");
		var over = Screen<OverChallengeUI>();
		Assert.Equal("Challenge 1 Failed", over.titleText.text);
		Assert.Equal("ball_challenge_1", over.ballImage.sprite.name);

		// Restart refills the three lives and puts the ball back at the first basket.
		Tap("RestartButton");
		Open("ChallengeIngameUI");
		Assert.Equal(3, ui.lifeList.Count(l => l.activeSelf));
		Assert.Equal(Basket(0).transform.position, Ball.transform.position);

		Throw(GoalDrag);
		for (int i = 0; i < 3; i++) Miss();
		// Giving up removes the stage's baskets and leaves the stage uncleared.
		Tap("GiveUpButton");
		Open();
		Assert.False(Info.challengeState);
		Assert.Equal(0, MonoSingleton<BasketManager>.instance.challengeRoot.transform.childCount);
		Assert.False(Detail(ChallengeGameType.CGT_Normal, 1).clear);
		NoErrors();
	}

	[Fact]
	public void ThePausePopupStopsTheChallengeAndResumesRestartsOrGivesUp()
	{
		Launch();
		var ui = Play(ChallengeGameType.CGT_Normal);
		Throw(GoalDrag);
		Tap("CloseUIButton"); // the in-game pause button
		Open("ChallengeIngameUI", "PauseChallengeUI");
		// The pause popup stops time, and closing it restores a time scale of 1.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Screen<PauseChallengeUI>().ballImage.gameObject.activeSelf);
		Tap("CloseUIButton");
		Open("ChallengeIngameUI");
		Assert.Equal(1, Time.timeScale);

		Tap("CloseUIButton");
		Tap("RestartButton");
		Open("ChallengeIngameUI");
		// Restart from the pause popup sets the hoops reached back to 0.
		Assert.Equal(0, Info.hoop);
		Assert.Equal(Basket(0).transform.position, Ball.transform.position);

		Tap("CloseUIButton");
		Tap("GiveUpButton");
		Open();
		// Giving up while paused also restores time.
		Assert.Equal(1, Time.timeScale);
		Assert.False(Info.challengeState);

		// A stage with no reward ball in the table: the popup opens all the same.
		MonoSingleton<DataTableManager>.instance.Customize_Ball.RemoveAll(b => b.CumstomizeConditionType == CumstomizeConditionType.CCT_Challenge);
		// Closes the list first, because Play opens it again from the game screen.
		Tap("CloseUIButton");
		Play(ChallengeGameType.CGT_TimeOut);
		Tap("CloseUIButton");
		Open("ChallengeIngameUI", "PauseChallengeUI");
		Assert.True(Screen<PauseChallengeUI>().notNormalChallenge.activeSelf);
		NoErrors();
	}

	[Fact]
	public void ATimeOutChallengeIsClearedInTimeOrEndsWhenTheClockRunsOut()
	{
		Launch();
		var ui = Play(ChallengeGameType.CGT_TimeOut);
		// A countdown of just under 30 s, read after Play's one-second wait.
		Assert.InRange(int.Parse(ui.remainTimeText.text), 25, 29);
		Throw(GoalDrag);
		Throw(Mirror);
		// A time-out stage pays three fish, where the normal stage paid one.
		Assert.Equal("Get Fish 3", Screen<CompletedChallengeUI>().getFishCountText.text);
		Assert.Equal(3, GameUtils_Wallet.GetResource(ResourceType.RT_Fish));
		Tap("CloseUIButton");
		Open();
		Assert.Equal("50%", List(ChallengeGameType.CGT_TimeOut).sliderText.text);

		// The table's stage 2 limit is cut to 1 s before the popup reads it, as the condition text
		// shows.
		MonoSingleton<DataTableManager>.instance.TimeOutChallenge.Find(t => t.Stage == 2).TimeOutSec = 1;
		Tap("ClickButton", 1);
		Assert.Equal("Reach the last basket within 1 seconds", Screen<PlayChallengeUI>().clearConditionText.text);
		Tap("PlayButton");
		// Sleeps for real time, then runs one short frame so the game sees that the limit has
		// passed.
		Thread.Sleep(1100);
		Run(0.1f);
		var over = Screen<OverChallengeUI>();
		Assert.Equal("Challenge 2 Failed", over.titleText.text);
		Assert.True(over.etc.activeSelf);
		Tap("GiveUpButton");
		Open();
		NoErrors();
	}

	[Fact]
	public void ANoGuideLineChallengeHidesTheGuideAndEndsAtTheFirstFall()
	{
		Launch();
		Play(ChallengeGameType.CGT_NoGuideLine);
		// One fall is enough to end this type.
		Miss();
		Open("ChallengeIngameUI", "OverChallengeUI");
		Tap("RestartButton");

		// Drags by hand with the button held so the guide can be checked mid-drag. It stays
		// hidden, and the release throws the ball into the second basket.
		var from = new Vector2(400, 400);
		Input.SetMouse(from, true);
		Run(0.1f);
		Input.SetMouse(from + GoalDrag, true);
		Run(0.1f);
		Assert.False(MonoSingleton<GameManager>.instance.m_trajectory.activeSelf);
		Input.SetMouse(from + GoalDrag, false);
		Run(3);
		Assert.Same(Basket(1).gameObject, Ball.GetOwnerBasket());
		Throw(Mirror);
		Assert.Equal("Get Fish 3", Screen<CompletedChallengeUI>().getFishCountText.text);
		NoErrors();
	}

	[Fact]
	public void ABounceChallengeNeedsItsRimBouncesByTheLastBasket()
	{
		Launch();
		var ui = Play(ChallengeGameType.CGT_Boundce);
		// The target is one rim bounce by the last basket.
		Assert.Equal("0/1", ui.boundCountText.text);
		// Two clean goals reach the last basket with no bounce, which fails the stage.
		Throw(GoalDrag);
		Throw(Mirror);
		Open("ChallengeIngameUI", "OverChallengeUI");
		Tap("RestartButton");

		// Glancing off the rim counts the one bounce needed. The mirrored throw then clears the
		// stage.
		Throw(RimDrag);
		Assert.Equal("1/1", ui.boundCountText.text);
		Throw(Mirror);
		Assert.Equal("Get Fish 3", Screen<CompletedChallengeUI>().getFishCountText.text);
		Tap("CloseUIButton");
		Assert.Equal("50%", List(ChallengeGameType.CGT_Boundce).sliderText.text);
		Assert.False(List(ChallengeGameType.CGT_Score).lockObj.activeSelf); // opened by bounce stage 1
		NoErrors();
	}

	[Fact]
	public void AScoreChallengeNeedsItsTargetByTheLastBasket()
	{
		Launch();
		// The score challenge opens only once bounce stage 1 is cleared.
		Detail(ChallengeGameType.CGT_Boundce, 1).clear = true;
		var ui = Play(ChallengeGameType.CGT_Score);
		// A clean goal and a rim goal score 2 each: 4 of the 5 needed at the last basket fails the
		// stage.
		Throw(GoalDrag); // clean: 2
		Throw(new Vector2(-RimDrag.x, RimDrag.y)); // off the rim: 2
		Assert.Equal("4/5", ui.scoreText.text);
		Open("ChallengeIngameUI", "OverChallengeUI");
		Tap("RestartButton");
		Assert.Equal("0/5", ui.scoreText.text);

		Throw(GoalDrag);
		// A second clean goal in a row scores 3, so 2 + 3 meets the 5.
		Throw(Mirror); // a second clean goal in a row: 3
		Assert.Equal("5/5", ui.scoreText.text);
		Assert.Equal("Get Fish 3", Screen<CompletedChallengeUI>().getFishCountText.text);
		NoErrors();
	}

	[Fact]
	public void TheManagerPicksTheStageAddsMissingStagesAndRestartsALostLifeAtTheHoopReached()
	{
		Launch();
		// A fall from the first basket restarts the challenge with its three lives; one after the second basket
		// costs a life and restarts there.
		Play(ChallengeGameType.CGT_Normal);
		Miss();
		Assert.Equal(3, Info.life);
		Assert.Equal(Basket(0).transform.position, Ball.transform.position);
		Throw(GoalDrag);
		Miss();
		Assert.Equal(2, Info.life);
		Assert.Equal(1, Info.hoop);
		Assert.Equal(Basket(1).transform.position, Ball.transform.position);
		Assert.Equal(Ball.BallState.BS_READY, Ball.GetBallState());

		// The first uncleared stage, else the last.
		var manager = MonoSingleton<ChallengeManager>.instance;
		// The first stage not yet cleared. With every stage cleared it stays at the last, 2.
		Assert.Equal(1, manager.GetChallengeDetailInfo(ChallengeGameType.CGT_Normal).stage);
		Detail(ChallengeGameType.CGT_Normal, 1).clear = true;
		Assert.Equal(2, manager.GetChallengeDetailInfo(ChallengeGameType.CGT_Normal).stage);
		Detail(ChallengeGameType.CGT_Normal, 2).clear = true;
		Assert.Equal(2, manager.GetChallengeDetailInfo(ChallengeGameType.CGT_Normal).stage);

		// A save from before stage 2 existed gets the stages it lacks and keeps its own.
		Assert.Equal(10, Info.infoList.Count);
		// Drops every stage 2 entry. Clear adds back the missing ones and keeps stage 1's clear,
		// returning to 10 entries.
		Info.infoList.RemoveAll(d => d.stage == 2);
		manager.Clear();
		Assert.Equal(10, Info.infoList.Count);
		Assert.True(Detail(ChallengeGameType.CGT_Normal, 1).clear);
		Assert.False(Detail(ChallengeGameType.CGT_Normal, 2).clear);
		Assert.False(Info.challengeState);
		NoErrors();
	}
}
