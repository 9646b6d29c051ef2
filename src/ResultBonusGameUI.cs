/*
 * Shows the ice and fish won in a bonus game, plays the result effect with the given sprite and
 * texture, and credits the wallet. Depending on onemore it shows either an end button or a button
 * that requests the AT_Reward_BonusOnemore ad. When that ad succeeds, both the result and bonus
 * game UIs close and a fresh BonusGameUI opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultBonusGameUI : HSNotification
{
    public Text iceText;
    public Text fishText;
    public GameObject onemoreButton;
    public GameObject endButton;
    public ParticleSystem mainEffect;
    public ParticleSystem effect;
    public ParticleSystem effect1;

    private bool onemore;

    public void SetInfo(long _IceValue, long _FishValue, bool _Onemore, Sprite _Sprite, Texture2D _Texture2D)
    {
        iceText.text = "+ " + _IceValue;
        fishText.text = "+ " + _FishValue;
        onemore = _Onemore;
        onemoreButton.SetActive(onemore);
        endButton.SetActive(!onemore);

        ParticleSystem.ShapeModule shape = effect.shape;
        shape.texture = _Texture2D;

        effect.textureSheetAnimation.SetSprite(0, _Sprite);
        effect1.textureSheetAnimation.SetSprite(0, _Sprite);
        mainEffect.Play();

        // The wallet is credited here, so each call to SetInfo adds the rewards again.
        Routine_Wallet.AddIce(true, _IceValue);
        Routine_Wallet.AddFish(true, _FishValue);
    }

    /// <summary>
    /// Removes the result and the bonus game, then shows GameUI's hidden objects again.
    /// </summary>
    public void OnCloseUI()
    {
        MonoSingleton<UIManager>.instance.Remove<ResultBonusGameUI>();
        MonoSingleton<UIManager>.instance.Remove<BonusGameUI>();
        MonoSingleton<UIManager>.instance.Get<GameUI>().SetActiveHideUI(true);
    }

    public void OnOnemore()
    {
        MonoSingleton<HSAdsManager>.instance.ViewRewardAds(AdsManager.AdsType.AT_Reward_BonusOnemore);
    }

    internal override void OnRewardSuccess(AdsManager.AdsType _AdsType)
    {
        switch (_AdsType)
        {
            case AdsManager.AdsType.AT_Reward_BonusOnemore:
                OnCloseUI();
                MonoSingleton<UIManager>.instance.Add<BonusGameUI>();
                break;

            default:
                break;
        }
    }
}
