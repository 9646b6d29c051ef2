/*
 * Defines the MissionDisplay row type, which pairs a MissionType parsed by name from cell 0 with
 * explanation text from cell 1, plus a list holder.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cMissionDisplayTable
{
	public List<cMissionDisplay> MissionDisplay = new List<cMissionDisplay>();
}

public class cMissionDisplay
{
    public MissionType MissionType;
    public string Explain;

    public cMissionDisplay() { }
    
	public cMissionDisplay(List<string> args)
    {
        MissionType = (MissionType)Enum.Parse(typeof(MissionType), args[0]);
        Explain = args[1];
    }
}
