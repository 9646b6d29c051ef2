using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Effect manager.
/// </summary>
public class EffectManager : MonoSingleton<EffectManager>
{
    /// <summary>
    /// The object dic.
    /// </summary>
    private Dictionary<EffectType, GameObject> objDic = new Dictionary<EffectType, GameObject>();

    /// <summary>
    /// Play the specified _Type and _Target.
    /// </summary>
    /// <param name="_Type">Type.</param>
    /// <param name="_Target">Target.</param>
    public Transform Play(EffectType _Type, Transform _Target)
    {
        cEffect data = MonoSingleton<DataTableManager>.instance.Effect.Find(o => o.EffectType == _Type);

        GameObject effect = null;
        if (this.objDic.ContainsKey(_Type) == false)
        {
            effect = GameUtils_Resource.Load("Effect/" + data.PrefabName);
            this.objDic.Add(_Type, effect);
        }
        else
        {
            effect = this.objDic[_Type];
        }

        return GameUtils_Common.AddChild(_Target.gameObject, effect).transform;
    }
}
