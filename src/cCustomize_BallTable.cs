/*
 * Defines the Customize_Ball row type and a list holder. Its List<string> constructor reads eleven
 * cells in fixed order, parsing three enums and one int and storing the sprite name, ball name and
 * five colour strings unparsed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cCustomize_BallTable
{
	public List<cCustomize_Ball> Customize_Ball = new List<cCustomize_Ball>();
}

public class cCustomize_Ball
{
    public CustomizeBallType CustomizeBallType;
    public CumstomizeConditionType CumstomizeConditionType;
    public MissionType MissionType;
    public int ConditionNum;
    public string BallSpriteName;
    public string BallName;
    public string BasicEffectHexColor;
    public string PerfectEffectHexColor1;
    public string PerfectEffectHexColor2;
    public string PerfectEffectHexColor3;
    public string PerfectEffectHexColor4;

    public cCustomize_Ball() { }
    
	/// <summary>
	/// Any failed parse throws out of this constructor, and TableLoader then logs the line and
	/// leaves the row out of the Customize_Ball list.
	/// </summary>
	public cCustomize_Ball(List<string> args)
    {
        CustomizeBallType = (CustomizeBallType)Enum.Parse(typeof(CustomizeBallType), args[0]);
        CumstomizeConditionType = (CumstomizeConditionType)Enum.Parse(typeof(CumstomizeConditionType), args[1]);
        MissionType = (MissionType)Enum.Parse(typeof(MissionType), args[2]);
        ConditionNum = int.Parse(args[3]);
        BallSpriteName = args[4];
        BallName = args[5];
        BasicEffectHexColor = args[6];
        PerfectEffectHexColor1 = args[7];
        PerfectEffectHexColor2 = args[8];
        PerfectEffectHexColor3 = args[9];
        PerfectEffectHexColor4 = args[10];
    }
}
