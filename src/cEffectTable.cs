/*
 * Defines the Effect row type, an EffectType parsed from cell 0 paired with a prefab name from
 * cell 1, plus a list holder.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cEffectTable
{
	public List<cEffect> Effect = new List<cEffect>();
}

public class cEffect
{
    public EffectType EffectType;
    public string PrefabName;

    public cEffect() { }
    
	public cEffect(List<string> args)
    {
        EffectType = (EffectType)Enum.Parse(typeof(EffectType), args[0]);
        PrefabName = args[1];
    }
}
