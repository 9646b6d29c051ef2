// The launch and a shot that scores; every barrier layout leaves a shot that scores.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void LaunchGoesFromTheLogoThroughTheStartAdToTheGame()
	{
		Launch("Logo");
		Run(0.5f);
		Assert.Equal("Logo", Engine.ActiveScene);
		Run(3);
		Assert.Equal("Scenes/Basketball", Engine.ActiveScene);
		Assert.Equal(new[] { "GameUI" }, Screens());
		var baskets = MonoSingleton<BasketManager>.instance;
		Assert.Equal((Vector3)GameConst.Basket0Pos, baskets.basket0.transform.position);
		Assert.Equal((Vector3)GameConst.Basket1Pos, baskets.basket1.transform.position);
		var ball = MonoSingleton<GameManager>.instance.ball;
		Assert.Equal(Ball.BallState.BS_READY, ball.GetBallState());
		Assert.Equal(baskets.basket0.transform.position, ball.transform.position);
		Assert.True(MonoSingleton<GPGSManager>.instance.IsSigned());
		NoErrors();

		// A reward ad that gets no fill: the logo waits for it 5 s at most.
		GoogleMobileAds.Api.Ad.NoFill = "AT_Reward";
		try
		{
			Launch("Logo");
			Run(4);
			Assert.Equal("Logo", Engine.ActiveScene);
			Run(3);
			Assert.Equal("Scenes/Basketball", Engine.ActiveScene);
		}
		finally { GoogleMobileAds.Api.Ad.NoFill = null; }
	}

	[Fact]
	public void AGoalInTheUpperBasketScoresAndMovesOnAStage()
	{
		Launch();
		var baskets = MonoSingleton<BasketManager>.instance;
		var upper = baskets.basket1;
		Throw(GoalDrag);
		Assert.Equal(1, GameData.inGameInfo.stage);
		Assert.True(GameData.inGameInfo.score > 0);
		Assert.Equal(Ball.BallState.BS_READY, MonoSingleton<GameManager>.instance.ball.GetBallState());
		Assert.Same(upper.gameObject, baskets.GetLowerBasket());
		Assert.True(baskets.basket0.transform.position.y > upper.transform.position.y + 2.4f);
		Assert.Equal(GameData.inGameInfo.score.ToString(), Screen<GameUI>().scoreText.text);
		NoErrors();
	}

	[Fact]
	public void BarriersAndMovingBasketsKeepTheirMoveSecWhileTheFrameRateChanges()
	{
		Launch();
		var barriers = MonoSingleton<BarrierManager>.instance;
		var basket = MonoSingleton<BasketManager>.instance.basket1;
		barriers.horizontal.SetInfo(BarrierType.BT_HorizontalLine, MoveType.MT_None, 2f, 1f, -1f, false);
		barriers.vertical.SetInfo(BarrierType.BT_VerticalLine, MoveType.MT_None, 2f, 1f, -1f, false);
		barriers.lineRotation.SetInfo(BarrierType.BT_LineRotation, MoveType.MT_None, 2f, 1f, -1f, false);
		basket.SetInfo(BarrierType.BT_None, MoveType.MT_Horizontal, 2f, false, 1f, -1f);
		var start = (barriers.horizontal.transform.localPosition.x, barriers.vertical.transform.localPosition.y, barriers.lineRotation.transform.localEulerAngles.z, basket.transform.localPosition.x);
		// Half a pass of 2 s: 0.5 s at 60 frames a second, then 0.5 s at 20.
		for (int i = 0; i < 30; i++) Engine.Frame(1f / 60f);
		for (int i = 0; i < 10; i++) Engine.Frame(0.05f);
		Assert.Equal(start.Item1 + 0.5f, barriers.horizontal.transform.localPosition.x, 0.02f);
		Assert.Equal(start.Item2 + 0.5f, barriers.vertical.transform.localPosition.y, 0.02f);
		Assert.Equal(start.Item3 + 180f, barriers.lineRotation.transform.localEulerAngles.z, 1f);
		Assert.Equal(start.Item4 + 0.5f, basket.transform.localPosition.x, 0.02f);
		NoErrors();
	}

	/// <summary>Launches with Stage.csv's row as the only stage GameManager can draw next, scores at the start, then
	/// throws; true when each throw scored. The same seed places the baskets alike at each launch.</summary>
	static bool Scores(cStage row, params Vector2[] throws)
	{
		Launch();
		Random.InitState(2); // the first target far up on the left
		var stages = MonoSingleton<DataTableManager>.instance.Stage;
		stages.Clear();
		stages.Add(row);
		Throw(GoalDrag, 2);
		foreach (var by in throws) Throw(by, 2);
		return GameData.inGameInfo.stage == throws.Length + 1;
	}

	[Fact]
	public void EveryBarrierLayoutOnEitherSideLeavesAShotThatScores()
	{
		Launch();
		var rows = MonoSingleton<DataTableManager>.instance.Stage.Where(s => s.BarrierType != BarrierType.BT_None).ToList();
		// Drags for shots to the upper left, from steep to flat at full and near-full force; mirrored for the upper right.
		var drags = new List<Vector2>();
		for (int angle = 95; angle <= 135; angle += 5)
			foreach (float force in new[] { 150f, 130f })
				drags.Add(new Vector2(-System.MathF.Cos(angle * Mathf.Deg2Rad), -System.MathF.Sin(angle * Mathf.Deg2Rad)) * force * 2);
		foreach (var row in rows)
		{
			var left = drags.FindIndex(by => Scores(row, by)); // the target on the left (BPT_Left)
			Assert.True(left >= 0, row.BarrierType + " on the left");
			Assert.True(drags.Any(by => Scores(row, drags[left], new Vector2(-by.x, by.y))), row.BarrierType + " on the right");
		}
	}
}
