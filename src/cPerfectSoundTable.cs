/*
 * Defines the PerfectSound row type, which holds only a SoundType parsed by name from cell 0, plus
 * a list holder.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cPerfectSoundTable
{
	public List<cPerfectSound> PerfectSound = new List<cPerfectSound>();
}

public class cPerfectSound
{
    public SoundType SoundType;

    public cPerfectSound() { }
    
	public cPerfectSound(List<string> args)
    {
        SoundType = (SoundType)Enum.Parse(typeof(SoundType), args[0]);
    }
}
