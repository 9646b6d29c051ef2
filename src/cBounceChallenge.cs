/*
 * Bounce challenge rows, each with a stage number, required bounce count and fish reward, parsed
 * as integers from three string cells.
 */
using System.Collections.Generic;

public class cBounceChallenge
{
    public int Stage;
    public int BounceCount;
    public int RewardFishCount;

    public cBounceChallenge(){}
    public cBounceChallenge(List<string> args)
    {
        Stage = int.Parse(args[0]);
        BounceCount = int.Parse(args[1]);
        RewardFishCount = int.Parse(args[2]);
    }
}
public class cBounceChallengeTable
{
    public List<cBounceChallenge> BounceChallenge = new List<cBounceChallenge>();
}
