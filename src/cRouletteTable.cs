/*
 * Defines the Roulette row type, which reads a RouletteType and a RouletteRewardType by enum name
 * from cells 0 and 1 and an integer amount from cell 2, plus a list holder.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cRouletteTable
{
	public List<cRoulette> Roulette = new List<cRoulette>();
}

public class cRoulette
{
    public RouletteType RouletteType;
    public RouletteRewardType RouletteRewardType;
    public int Num;

    public cRoulette() { }
    
	public cRoulette(List<string> args)
    {
        RouletteType = (RouletteType)Enum.Parse(typeof(RouletteType), args[0]);
        RouletteRewardType = (RouletteRewardType)Enum.Parse(typeof(RouletteRewardType), args[1]);
        Num = int.Parse(args[2]);
    }
}
