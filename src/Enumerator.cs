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
