/*
 * Defines the Stage_Ice row type, a ResourceType parsed by name from cell 0 and two integer rates
 * from cells 1 and 2, plus a list holder.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cStage_IceTable
{
	public List<cStage_Ice> Stage_Ice = new List<cStage_Ice>();
}

public class cStage_Ice
{
    public ResourceType ResourceType;
    public int Rate;
    public int ClaRate;

    public cStage_Ice() { }
    
	public cStage_Ice(List<string> args)
    {
        ResourceType = (ResourceType)Enum.Parse(typeof(ResourceType), args[0]);
        Rate = int.Parse(args[1]);
        ClaRate = int.Parse(args[2]);
    }
}
