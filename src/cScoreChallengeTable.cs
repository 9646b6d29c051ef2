/*
 * Defines the ScoreChallenge row type, three integers read in order from cells 0 to 2 (stage,
 * target score, fish reward), plus a list holder.
 */
using UnityEngine;
using System.Collections.Generic;

public class cScoreChallengeTable
{
	public List<cScoreChallenge> ScoreChallenge = new List<cScoreChallenge>();
}

public class cScoreChallenge
{
    public int Stage;
    public int TargetScore;
    public int RewardFishCount;

    public cScoreChallenge() { }
    
	public cScoreChallenge(List<string> args)
    {
        Stage = int.Parse(args[0]);
        TargetScore = int.Parse(args[1]);
        RewardFishCount = int.Parse(args[2]);
    }
}
