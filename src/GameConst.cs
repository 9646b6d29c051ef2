/*
 * Holds fixed tuning values and storage keys shared across the game; all are compile-time
 * constants except the two basket positions.
 */
using UnityEngine;

public static class GameConst
{
	public const float DeadGap = 426f;

	/// <summary>
	/// Lower bound of a height range whose upper bound is basketMaxCreateHeight (2.5 to 4.5); keep
	/// the minimum below the maximum when changing either.
	/// </summary>
	public const float basketMinCreateHeight = 2.5f;
	
	public const float basketMaxCreateHeight = 4.5f;
	
	public const float moveHorizontalDistance = 1f;
	
	public const float moveVerticalDistance = 1f;

    public const string dataKey = "mamabearLocalData";
	
	public const string removeAdsKey = "removeAdsKey";

    /// <summary>
    /// dragMinPower and dragMaxPower form a range from 35 to 150; keep the minimum below the
    /// maximum.
    /// </summary>
    public const float dragMinPower = 35f;
    
	public const float dragMaxPower = 150f;
    
	public const float ballPower = 0.5f;

    public const float shootPower = 60f;

    public const float ballSpeed = 0.7f;
    
	public const float ballGravity = 2f;
    
	public const long resetGameSec = 10;
    
	public const float minIntervalCreateX = 2f;

    /// <summary>
    /// The left and right creation bounds are symmetric about zero, at -2.7 and 2.7.
    /// </summary>
    public const float basketCreateLeftMinPosX = -2.7f;

    public const float basketCreateRightMaxPosX = 2.7f;

    public const float guideLineIntervalDistance = 0.1f;
    
	public const float guideLineStartDistance = 0.1f;
    
	public const int guideLindDotCount = 7;


    public const int noBarrierCount = 10;


    public const int roulettePay = 50;
    
	public const int challengeNormalLife = 3;
    
	/// <summary>
	/// Eight hours: 60 * 60 * 8 = 28800 seconds.
	/// </summary>
	public const int intervalTickNextBonusSec = 60 * 60 * 8;
    
	public const int waitContinueSec = 10;
    
	public const float waitForSecond = 0.05f;
    
	public const float rouletteSpinSec = 3f;
    
	public const float createChallengeObjectSec = 0.2f;
    
	public const float fishRate = 0.3f;


    public const string cloudKey = "mamabear";
    
	public const float saveCloudIntervalSec = 120f;


    /// <summary>
    /// These two are static fields rather than const because C# cannot declare a Vector2 struct
    /// const; unlike the constants, they can be overwritten at runtime.
    /// </summary>
    public static Vector2 Basket0Pos = new Vector2(-1.68f, -2.79f);
    public static Vector2 Basket1Pos = new Vector2(1.78f, 0.47f);
    

	/// <summary>
	/// The push day values rise by one, from 2 to 9.
	/// </summary>
	public const int push1Day = 2;
    public const int push2Day = 3;
    public const int push3Day = 4;
    public const int push4Day = 5;
    public const int push5Day = 6;
    public const int push6Day = 7;
    public const int push7Day = 8;
    public const int push8Day = 9;

	public const int maxPerfectScore = 9;

	public const int ballPerfectEffectStartScore = 2;
	public const int ballPerfectEffectStartScore2 = 3;
	public const int basketPerfectEffectStartScore = 1;

	public const float scoreIconFlowSec = 0.5f;
	public const float scoreIconFlowHeight = 0.5f;

	public const int intervalFullAds = 120;

	public const int intervalBarrierStage = 3;
}
