/*
 * Defines the TimeOutChallenge row type, three integers in order from cells 0 to 2 (stage,
 * time-out seconds, fish reward), plus a list holder.
 */
using UnityEngine;
using System.Collections.Generic;

public class cTimeOutChallengeTable
{
	public List<cTimeOutChallenge> TimeOutChallenge = new List<cTimeOutChallenge>();
}

public class cTimeOutChallenge
{
    public int Stage;
    public int TimeOutSec;
    public int RewardFishCount;

    public cTimeOutChallenge() { }
    
	public cTimeOutChallenge(List<string> args)
    {
        Stage = int.Parse(args[0]);
        TimeOutSec = int.Parse(args[1]);
        RewardFishCount = int.Parse(args[2]);
    }
}
