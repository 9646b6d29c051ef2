/*
 * Reuses the yes/no dialog but removes itself from UIManager as OkUI.
 */
using System.Collections.Generic;
using UnityEngine;

public class OkUI : OkCancelUI
{
    public override void OnCloseUI()
    {
        MonoSingleton<UIManager>.instance.Remove<OkUI>();
    }
}
