/*
 * Defines the Customize_BG row type and a list holder. Its List<string> constructor maps eleven
 * cells by position, parsing two enums and one int and keeping the rest, including the colour
 * values, as raw strings.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cCustomize_BGTable
{
	public List<cCustomize_BG> Customize_BG = new List<cCustomize_BG>();
}

public class cCustomize_BG
{
    public CustomizeBGType CustomizeBGType;
    public CumstomizeConditionType CumstomizeConditionType;
    public string ListSpriteName;
    public int ConditionNum;
    public string TopHexColor;
    public string BottomHexColor;
    public string ScoreTextHexColor;
    public string BGObjectName;
    public string BasketPrefabName;
    public string BarrierFolderName;
    public string TemeName;

    public cCustomize_BG() { }
    
	public cCustomize_BG(List<string> args)
    {
        CustomizeBGType = (CustomizeBGType)Enum.Parse(typeof(CustomizeBGType), args[0]);
        CumstomizeConditionType = (CumstomizeConditionType)Enum.Parse(typeof(CumstomizeConditionType), args[1]);
        ListSpriteName = args[2];
        // int.Parse uses the current culture and throws on an empty cell, which is what
        // TableLoader pads short rows with.
        ConditionNum = int.Parse(args[3]);
        TopHexColor = args[4];
        BottomHexColor = args[5];
        ScoreTextHexColor = args[6];
        BGObjectName = args[7];
        BasketPrefabName = args[8];
        BarrierFolderName = args[9];
        TemeName = args[10];
    }
}
