/*
 * One-column rows, each cell naming a SoundType member; any other text throws while parsing.
 */
using System.Collections.Generic;

public class cBonusSound
{
    public SoundType SoundType;

    public cBonusSound(){}
    public cBonusSound(List<string> args)
    {
        this.SoundType = (SoundType)System.Enum.Parse(typeof(SoundType), args[0]);
    }
}
public class cBonusSoundTable
{
    public List<cBonusSound> BonusSound = new List<cBonusSound>();
}
