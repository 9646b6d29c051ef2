/*
 * Bonus table rows parsed from eight string cells in order: bonus type, keep seconds, hex color,
 * text, ice value, and three ice asset names.
 */
using System.Collections.Generic;

public class cBonus
{
    public BonusType BonusType;
    public long KeepSec;
    public string HexColor;
    public string Text;
    public int GetIceValue;
    public string IceUIPrefabName;
    public string IcePrefabName;
    public string IceImageName;


    public cBonus(){}
    public cBonus(List<string> args)
    {
        this.BonusType = (BonusType)System.Enum.Parse(typeof(BonusType), args[0]);
        // KeepSec is read as a whole number, so a cell such as "1.5" throws.
        KeepSec = long.Parse(args[1]);
        HexColor = (args[2]);
        Text = (args[3]);
        GetIceValue = int.Parse(args[4]);
        IceUIPrefabName = (args[5]);
        IcePrefabName = (args[6]);
        IceImageName = (args[7]);
    }
}
public class cBonusTable
{
    public List<cBonus> Bonus = new List<cBonus>();
}
