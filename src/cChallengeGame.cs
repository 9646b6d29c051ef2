/*
 * One object on a challenge stage, parsed from fifteen string cells in fixed order, with every
 * decimal read in invariant culture. Basket filters these rows to the barrier-free ones of the
 * current type and stage, takes the row at its own index, and moves itself to that row's X and Y.
 */
using System.Collections.Generic;

public class cChallengeGame
{
    public ChallengeGameType ChallengeGameType;
    public int Stage;
    public int Num;
    public bool IsRight;
    public bool IsBasket;
    /// <summary>
    /// X and Y become the basket's local position when it is reset; no z is stored.
    /// </summary>
    public float X;
    public float Y;
    /// <summary>
    /// Only rows with BT_None here are counted when Basket looks up its row by index.
    /// </summary>
    public BarrierType BarrierType;
    public MoveType MoveType;
    public float MoveSec;
    public int BasketRotation;
    public float BarrierScaleX;
    public float BarrierScaleY;
    public float MinMovePos;
    public float MaxMovePos;

    public cChallengeGame(){}
    public cChallengeGame(List<string> args)
    {
        this.ChallengeGameType = (ChallengeGameType)System.Enum.Parse(typeof(ChallengeGameType), args[0]);
        Stage = int.Parse(args[1]);
        Num = int.Parse(args[2]);
        IsRight = bool.Parse(args[3]);
        IsBasket = bool.Parse(args[4]);
        X = float.Parse(args[5], System.Globalization.CultureInfo.InvariantCulture);
        Y = float.Parse(args[6], System.Globalization.CultureInfo.InvariantCulture);
        this.BarrierType = (BarrierType)System.Enum.Parse(typeof(BarrierType), args[7]);
        this.MoveType = (MoveType)System.Enum.Parse(typeof(MoveType), args[8]);
        MoveSec = float.Parse(args[9], System.Globalization.CultureInfo.InvariantCulture);
        BasketRotation = int.Parse(args[10]);
        BarrierScaleX = float.Parse(args[11], System.Globalization.CultureInfo.InvariantCulture);
        BarrierScaleY = float.Parse(args[12], System.Globalization.CultureInfo.InvariantCulture);
        // MinMovePos comes before MaxMovePos in the columns, the reverse of the argument order in
        // Basket's SetInfo.
        MinMovePos = float.Parse(args[13], System.Globalization.CultureInfo.InvariantCulture);
        MaxMovePos = float.Parse(args[14], System.Globalization.CultureInfo.InvariantCulture);
    }
}
public class cChallengeGameTable
{
    public List<cChallengeGame> ChallengeGame = new List<cChallengeGame>();
}
