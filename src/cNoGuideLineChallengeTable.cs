/*
 * Defines the NoGuideLineChallenge row type, two integers read from cells 0 and 1 for the stage
 * and the fish reward, plus a list holder.
 */
using UnityEngine;
using System.Collections.Generic;

public class cNoGuideLineChallengeTable
{
	public List<cNoGuideLineChallenge> NoGuideLineChallenge = new List<cNoGuideLineChallenge>();
}

public class cNoGuideLineChallenge
{
    public int Stage;
    public int RewardFishCount;

    public cNoGuideLineChallenge() { }
    
	public cNoGuideLineChallenge(List<string> args)
    {
        Stage = int.Parse(args[0]);
        RewardFishCount = int.Parse(args[1]);
    }
}
