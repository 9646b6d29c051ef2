/*
 * Defines the Sound row type, a SoundType parsed from cell 0 and a source name string from cell 1,
 * plus a list holder.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cSoundTable
{
	public List<cSound> Sound = new List<cSound>();
}

public class cSound
{
    public SoundType SoundType;
    public string SourceName;

    public cSound() { }
    
	public cSound(List<string> args)
    {
        SoundType = (SoundType)Enum.Parse(typeof(SoundType), args[0]);
        SourceName = args[1];
    }
}
