// Define Game simple type and Generic

/// <summary>
/// Barrier 배열 형태
/// </summary>
public enum BarrierType
{
    /// <summary> 없음 </summary>
    BT_None = 0,
    /// <summary> 가로로 1줄 </summary>
    BT_HorizontalLine = 1,
    /// <summary> 세로로 1줄 </summary>
    BT_VerticalLine = 2,
    /// <summary> 라인의 역방향 </summary>
    BT_LineRotation = 3,
    /// <summary> 자동차 바퀴 형태 </summary>
    BT_Circle = 4,
    /// <summary> 자동차 바퀴 2줄 형태 </summary>
    BT_Circle2 = 5,
}

/// <summary>
/// Basket 위치타입
/// </summary>
public enum BasketPosType
{
    /// <summary> 없음 </summary>
    BPT_None = 0,
    /// <summary> 우측 </summary>
    BPT_Right = 1,
    /// <summary> 좌측 </summary>
    BPT_Left = 2,
}

/// <summary>
/// Basket 타입
/// </summary>
public enum BasketType
{
    /// <summary> 없음 </summary>
    BT_None = 0,
    /// <summary> 기본 </summary>
    BT_Current = 1,
    /// <summary> 목표 </summary>
    BT_ChallengeGoal = 2,
    /// <summary> 목표 아님 </summary>
    BT_NotGoal = 3,
}


/// <summary>
/// 인 게임 상품 구매 리스트 Type 
/// </summary>
public enum BillingType
{
    /// <summary> None </summary>
    BT_None = 0,
    /// <summary> 광고 제거 </summary>
    BT_RemoveAds = 1,
    /// <summary> 얼음 </summary>
    BT_Ice = 2,

}

/// <summary>
/// Bonus game kinds. The values are fixed numbers, so stored integers keep their meaning if entries
/// are reordered.
/// </summary>
public enum BonusGameType
{
    /// <summary>
    /// Zero is the default value of an unset field of this enum, so an unassigned bonus game reads
    /// as BGT_None.
    /// </summary>
    BGT_None = 0,

    BGT_Game1 = 1,

    BGT_Game2 = 2,
}

/// <summary> Notification: HSNotiManager calls HSNotification's "On" + the name without "NT_" </summary>
public enum NotifyType
{
    NT_UpdateWalletInfo,
    NT_GameStartUI,
    NT_GoalIceBasket,
    NT_UpdateBonus,
    NT_StartDrag,
    NT_UpdateBestScore,
    NT_Goal,
    NT_RemainBonusTime,
    NT_EndBonusTime,
    NT_UpdateEquipBall,
    NT_UpdateEquipBG,
    NT_UpdateCustomizeBallInfo,
    NT_UpdateCustomizeBGInfo,
    NT_EndGame,
    NT_UpdateMission,
    NT_BuyRemoveAds,
    NT_UpdateVolume,
    NT_UpdateVibrate,
    NT_ViewBestScoreEffect,
    NT_AttackBonusAnimal,
    NT_ChallengeRestart,
    NT_UpdateWaitChallengeTime,
    NT_ChallengeUpdateLife,
    NT_UpdateChallengeInfo,
    NT_UpdateChallengeBounce,
    NT_UpdateChallengeScore,
    NT_RewardSuccess,
    NT_RewardEmpty,
    NT_RewardClosed,
    NT_FullSuccess,
    NT_RewardLoadEnd,
}

/// <summary> Sound table key </summary>
public enum SoundType
{
    ST_BGM_1,
    ST_EnterTitle,
    ST_ButtonClick,
    ST_Throw,
    ST_Goal,
    ST_EatIce,
    /// <summary> ColliderSound on the rims </summary>
    ST_Bump,
    ST_Perfect_1,
    ST_Perfect_2,
    ST_Perfect_3,
    ST_Bonus_1,
    ST_Bonus_2,
    ST_Bonus_3,
}

/// <summary> Effect table key </summary>
public enum EffectType
{
    ET_Basket_Start,
    ET_Basket_Basic,
    ET_Basket_Perfect,
    ET_BGPerfect,
    ET_Bonus_Hit,
    ET_CrashWithWall,
}

/// <summary> Guide line kind </summary>
public enum GuideLineType
{
    GLT_Normal = 0,
    GLT_Super = 1,
}

/// <summary> Saved data parts (PlayerPrefs keys) </summary>
public enum LocalDataType
{
    LDT_Ingame,
    LDT_Customize,
    LDT_Option,
    LDT_Wallet,
    LDT_Bonus,
    LDT_Mission,
    LDT_Challenge,
}

/// <summary> Mission kind: values from 0 without gaps (MissionManager.Clear) </summary>
public enum MissionType
{
    /// <summary> No mission counts it (balls that aren't mission balls) </summary>
    MT_None = 0,
    MT_Attend = 1,
    MT_PlayGameCount = 2,
    MT_PerfectCount = 3,
    MT_TotalIce = 4,
    MT_TotalFish = 5,
    MT_HighScore = 6,
}

/// <summary> Basket movement </summary>
public enum MoveType
{
    MT_None = 0,
    MT_Horizontal = 1,
    MT_Vertical = 2,
}

/// <summary> Stage kind </summary>
public enum StageType
{
    ST_Null = 0,
    ST_Normal = 1,
}

/// <summary> Wallet resource </summary>
public enum ResourceType
{
    RT_None = 0,
    RT_Ice = 1,
    RT_Fish = 2,
}

/// <summary> Pause callback kind </summary>
public enum PauseType
{
    PT_None = 0,
    PT_FlyBall = 1,
}

/// <summary> Challenge kind </summary>
public enum ChallengeGameType
{
    CGT_None = 0,
    CGT_Normal = 1,
    CGT_TimeOut = 2,
    CGT_NoGuideLine = 3,
    CGT_Boundce = 4,
    CGT_Score = 5,
}

/// <summary> How a ball or background is unlocked </summary>
public enum CumstomizeConditionType
{
    CCT_None = 0,
    /// <summary> price in ice </summary>
    CCT_Normal = 1,
    /// <summary> price in fish </summary>
    CCT_Fish = 2,
    CCT_Video = 3,
    CCT_Mission = 4,
    CCT_Challenge = 5,
    CCT_Roulette = 6,
}

/// <summary> Ball skins (Customize_Ball table) </summary>
public enum CustomizeBallType
{
    CBT_Normal_1 = 0,
    CBT_Normal_2,
    CBT_Normal_3,
    CBT_Video_1,
    CBT_Mission_1,
    CBT_Mission_2,
    CBT_Mission_3,
    CBT_Mission_4,
    CBT_Mission_5,
    CBT_Mission_6,
    CBT_Challenge_1,
    CBT_Challenge_2,
    CBT_Roulette_1,
    CBT_Roulette_2,
}

/// <summary> Backgrounds (Customize_BG table) </summary>
public enum CustomizeBGType
{
    CBGT_Classic = 0,
    CBGT_Night,
    CBGT_Sunset,
}

/// <summary> Bonus button state </summary>
public enum BonusType
{
    BT_None = 0,
    BT_Game1 = 1,
    BT_X2 = 2,
    BT_X4 = 3,
    BT_X6 = 4,
    BT_Wait = 5,
}

/// <summary> Roulette reward group: RouletteUI casts 1..3 </summary>
public enum RouletteType
{
    RT_None = 0,
    RT_1 = 1,
    RT_2 = 2,
    /// <summary> all fish (refill when every roulette ball is owned) </summary>
    RT_3 = 3,
}

/// <summary> Roulette slot reward </summary>
public enum RouletteRewardType
{
    RRT_None = 0,
    RRT_Fish = 1,
    RRT_Ball = 2,
}
