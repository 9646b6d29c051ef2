/*
 * Bonus-game table rows, each parsed by fixed position from eighteen string cells. A short row
 * throws an index exception, and a non-numeric cell in an integer column throws a format
 * exception.
 */
using System.Collections.Generic;

public class cBonusGame
{
    public BonusGameType BonusGameType;
    public int MinRewardIce;
    public int MaxRewardIce;
    public int MinRewardFish;
    public int MaxRewardFish;
    public string AnimalSpriteName;
    public int EndCount;
    public int Chance;
    public int ClaChance;
    public int AttackReceiveChance;
    public int AttackReceiveMinValueIce;
    public int AttackReceiveMaxValueIce;
    public string AnimalSpriteName1;
    public int AttackCount1;
    public string AnimalSpriteName2;
    public int AttackCount2;
    public string AnimalSpriteName3;
    public int AttackCount3;

    public cBonusGame(){}
    public cBonusGame(List<string> args)
    {
        // Columns 1 to 4 hold min and max ice and fish rewards. Column 6 is the end count, columns
        // 7 to 9 hold three chance values, and columns 10 and 11 hold a min and max ice range for
        // attacks received.
        this.BonusGameType = (BonusGameType)System.Enum.Parse(typeof(BonusGameType), args[0]);
        MinRewardIce = int.Parse(args[1]);
        MaxRewardIce = int.Parse(args[2]);
        MinRewardFish = int.Parse(args[3]);
        MaxRewardFish = int.Parse(args[4]);
        AnimalSpriteName = (args[5]);
        EndCount = int.Parse(args[6]);
        Chance = int.Parse(args[7]);
        ClaChance = int.Parse(args[8]);
        AttackReceiveChance = int.Parse(args[9]);
        AttackReceiveMinValueIce = int.Parse(args[10]);
        AttackReceiveMaxValueIce = int.Parse(args[11]);
        // Columns 12 to 17 alternate between a sprite name and an attack count, giving three such
        // pairs.
        AnimalSpriteName1 = (args[12]);
        AttackCount1 = int.Parse(args[13]);
        AnimalSpriteName2 = (args[14]);
        AttackCount2 = int.Parse(args[15]);
        AnimalSpriteName3 = (args[16]);
        AttackCount3 = int.Parse(args[17]);
    }
}
public class cBonusGameTable
{
    public List<cBonusGame> BonusGame = new List<cBonusGame>();
}
