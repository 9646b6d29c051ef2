/*
 * Shows the challenge list screen and hides the main game UI; closing it restarts the game and
 * brings that UI back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeUI : HSNotification
{
    public RectTransform scrollRect;

    // Use this for initialization
    protected override void AwakeTop()
    {
        base.AwakeTop();
        Rect uiPos = scrollRect.rect;

        float height = 0f;

        float pos = 0;
        // Without ad removal, the scroll area is shorter (814) and sits lower (-234.80); with it,
        // the area is 942.61 tall at -169.85.
        if ( !GameData.optionInfo.removeAds )
        {
            pos = -234.80f;
            height = 814;
        }
        else
        {
            pos = -169.85f;
            height = 942.61f;
        }
        scrollRect.sizeDelta = new Vector2( scrollRect.sizeDelta.x, height );
        scrollRect.anchoredPosition = new Vector2( scrollRect.anchoredPosition.x, pos );

        MonoSingleton<UIManager>.instance.Get<GameUI>().SetActiveHideUI( false );
    }
    public void OnCloseUI()
    {
        MonoSingleton<GameManager>.instance.GameStart();
        MonoSingleton<UIManager>.instance.Remove<ChallengeUI>();
        MonoSingleton<UIManager>.instance.Get<GameUI>().SetActiveHideUI( true );
    }

    /// <summary>
    /// After ad removal is bought, the scroll area switches to the no-ads size and position.
    /// </summary>
    internal override void OnBuyRemoveAds()
    {
        base.OnBuyRemoveAds();
        Rect uiPos = scrollRect.rect;

        float height = 0f;

        float pos = 0;
        pos = -169.85f;
        height = 942.61f;
        scrollRect.sizeDelta = new Vector2( scrollRect.sizeDelta.x, height );
        scrollRect.anchoredPosition = new Vector2( scrollRect.anchoredPosition.x, pos );

    }
}
