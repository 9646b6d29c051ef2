/*
 * Defines the NormalChallenge row type, an integer stage and wait seconds from cells 0 and 1, with
 * a list holder.
 */
using UnityEngine;
using System.Collections.Generic;

public class cNormalChallengeTable
{
	public List<cNormalChallenge> NormalChallenge = new List<cNormalChallenge>();
}

public class cNormalChallenge
{
    public int Stage;
    public int WaitSec;

    public cNormalChallenge() { }
    
	public cNormalChallenge(List<string> args)
    {
        Stage = int.Parse(args[0]);
        WaitSec = int.Parse(args[1]);
    }
}
