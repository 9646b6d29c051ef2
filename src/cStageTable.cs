/*
 * Defines the Stage row type and a list holder. Its List<string> constructor reads nine cells by
 * position, parsing three enums, three ints and three floats.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cStageTable
{
	public List<cStage> Stage = new List<cStage>();
}

public class cStage
{
    public StageType StageType;
    public int StageRate0;
    public int StageRate1;
    public BarrierType BarrierType;
    public MoveType MoveType;
    public float MoveSec;
    public int BasketRotation;
    public float MinMovePos;
    public float MaxMovePos;

    public cStage() { }
    
	public cStage(List<string> args)
    {
        StageType = (StageType)Enum.Parse(typeof(StageType), args[0]);
        StageRate0 = int.Parse(args[1]);
        StageRate1 = int.Parse(args[2]);
        BarrierType = (BarrierType)Enum.Parse(typeof(BarrierType), args[3]);
        MoveType = (MoveType)Enum.Parse(typeof(MoveType), args[4]);
        // Floats are parsed with the invariant culture, so "0.5" reads the same under any device
        // locale, while the int cells use the current culture.
        MoveSec = float.Parse(args[5], System.Globalization.CultureInfo.InvariantCulture);
        BasketRotation = int.Parse(args[6]);
        MinMovePos = float.Parse(args[7], System.Globalization.CultureInfo.InvariantCulture);
        MaxMovePos = float.Parse(args[8], System.Globalization.CultureInfo.InvariantCulture);
    }
}
