/*
 * Shows how many fish the player still needs for a background theme. It also offers routes to the
 * roulette or to challenges, closing itself first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpenThemeConditionUI : MonoBehaviour
{
    public Text lackCountText;

    public void SetInfo(CustomizeBGType _Type)
    {
        cCustomize_BG bg = MonoSingleton<DataTableManager>.instance.Customize_BG.Find(o => o.CustomizeBGType == _Type);
        // Needed fish minus owned fish; for example, 500 needed with 320 owned shows 180. The
        // value goes negative once the player owns more than needed.
        long lackCount = bg.ConditionNum - GameUtils_Wallet.GetResource(ResourceType.RT_Fish);

        lackCountText.text = lackCount.ToString();
    }

    public void OnCloseUI()
    {
        MonoSingleton<UIManager>.instance.Remove<OpenThemeConditionUI>();
    }

    public void OnRoulette()
    {
        OnCloseUI();
        MonoSingleton<UIManager>.instance.Add<RouletteUI>();
    }

    public void OnChallenge()
    {
        OnCloseUI();
        MonoSingleton<UIManager>.instance.Add<ChallengeUI>("Challenge");
    }
}
