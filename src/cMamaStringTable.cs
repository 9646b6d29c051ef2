/*
 * Defines the MamaString row type, an integer index from cell 0 and a message string from cell 1,
 * plus a list holder.
 */
using UnityEngine;
using System.Collections.Generic;

public class cMamaStringTable
{
	public List<cMamaString> MamaString = new List<cMamaString>();
}

public class cMamaString
{
    public int index;
    public string msg;

    public cMamaString() { }
    
	public cMamaString(List<string> args)
    {
        index = int.Parse(args[0]);
        msg = args[1];
    }
}
