/*
 * Defines the GuideLine row type, mapping cell 0 to a GuideLineType by enum name and cell 1 to an
 * integer dot count, plus a list holder.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cGuideLineTable
{
	public List<cGuideLine> GuideLine = new List<cGuideLine>();
}

public class cGuideLine
{
    public GuideLineType GuideLineType;
    public int DotCount;

    public cGuideLine() { }
    
	public cGuideLine(List<string> args)
    {
        GuideLineType = (GuideLineType)Enum.Parse(typeof(GuideLineType), args[0]);
        DotCount = int.Parse(args[1]);
    }
}
