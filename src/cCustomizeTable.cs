/*
 * Defines the row type for the Customize table and a holder class with a list of such rows; the
 * List<string> constructor maps five cells by position.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cCustomizeTable
{
	public List<cCustomize> Customize = new List<cCustomize>();
}

public class cCustomize
{
    public CumstomizeConditionType CumstomizeConditionType;
    public string TitleName;
    public string IconSpriteName;
    public MissionType MissionType;
    public string ConditionText;

    public cCustomize() { }
    
	/// <summary>
	/// Cells 0 and 3 go through Enum.Parse, which is case-sensitive and throws on a name it does
	/// not recognize.
	/// </summary>
	public cCustomize(List<string> args)
    {
        CumstomizeConditionType = (CumstomizeConditionType)Enum.Parse(typeof(CumstomizeConditionType), args[0]);
        TitleName = args[1];
        IconSpriteName = args[2];
        MissionType = (MissionType)Enum.Parse(typeof(MissionType), args[3]);
        ConditionText = args[4];
    }
}
