// Jobs 1 and 2: the launch and a shot that scores.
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
}
