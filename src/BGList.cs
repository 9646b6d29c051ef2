/*
 * Shows one background theme entry and acts on taps. SetInfo keeps the table row and derives
 * everything from GameData.customizeInfo: whether the theme is equipped or owned, and which cost
 * or progress badge to show. OnClick equips an owned theme or, for fish-priced themes, tries to
 * buy it. The notification overrides re-run SetInfo with the stored row so the entry follows
 * changes in the shared data.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGList : HSNotification
{
    public float size;
    public GameObject ice;
    public GameObject fish;
    public GameObject equip;
    public GameObject roulette;
    public GameObject lockIcon;
    public GameObject video;
    public Image image;

    public Text temeNameText;

    public Text sliderText;
    public Text iceText;
    public Text fishText;

    public Slider slider;

    /// <summary>
    /// Set only by SetInfo. OnClick and both overrides dereference it, so SetInfo must run before
    /// any of them.
    /// </summary>
    private cCustomize_BG customize_BG;

    public void SetInfo(cCustomize_BG _Customize_BG)
    {
        customize_BG = _Customize_BG;
        image.sprite = GameUtils_Resource.Load<Sprite>("Image/CustomizeBGList/" + customize_BG.ListSpriteName);
        temeNameText.text = customize_BG.TemeName;

        bool isEquip = GameData.customizeInfo.bgCustomizeType == customize_BG.CustomizeBGType;
        bool isHave = GameData.customizeInfo.customizeBGInfoList.Find(o => o.customizeBGType == customize_BG.CustomizeBGType && o.have) != null;

        // Every badge is switched off first, so a refresh after a state change leaves nothing from
        // the previous state visible.
        GameUtils_Common.SetActive(false, ice, fish, equip, slider.gameObject, roulette, lockIcon, sliderText.gameObject);

        GameUtils_Common.SetActive(isEquip, equip);
        GameUtils_Common.SetActive(!isHave, lockIcon);

        switch (customize_BG.CumstomizeConditionType)
        {
            case CumstomizeConditionType.CCT_Normal:
                // Cost badges show only while the theme is neither equipped nor owned. The equip
                // mark and the lock are set above, independently of the type.
                GameUtils_Common.SetActive(!isEquip && !isHave, ice);
                iceText.text = customize_BG.ConditionNum.ToString();
                break;

            case CumstomizeConditionType.CCT_Fish:
                GameUtils_Common.SetActive(!isEquip && !isHave, fish);
                fishText.text = customize_BG.ConditionNum.ToString();
                break;

            case CumstomizeConditionType.CCT_Video:
                GameUtils_Common.SetActive(!isEquip && !isHave, slider.gameObject, sliderText.gameObject, video);

                // Progress needs a CustomizeBGInfo entry for this theme even when it is not owned,
                // since Find may return null and the result is read directly.
                GameData.CustomizeBGInfo videoInfo = GameData.customizeInfo.customizeBGInfoList.Find(o => o.customizeBGType == customize_BG.CustomizeBGType);
                sliderText.text = videoInfo.progress + "/" + customize_BG.ConditionNum;
                // The float cast keeps the fraction: progress 2 of ConditionNum 5 shows "2/5" and
                // a slider value of 0.4 rather than the integer result 0.
                slider.value = (float)videoInfo.progress / customize_BG.ConditionNum;
                break;

            case CumstomizeConditionType.CCT_Mission:
            case CumstomizeConditionType.CCT_Challenge:
                GameUtils_Common.SetActive(!isEquip && !isHave, slider.gameObject, sliderText.gameObject);
                GameData.CustomizeBGInfo sliderBGInfo = GameData.customizeInfo.customizeBGInfoList.Find(o => o.customizeBGType == customize_BG.CustomizeBGType);
                sliderText.text = sliderBGInfo.progress + "/" + customize_BG.ConditionNum;
                slider.value = (float)sliderBGInfo.progress / customize_BG.ConditionNum;
                break;

            case CumstomizeConditionType.CCT_Roulette:
                GameUtils_Common.SetActive(!isEquip && !isHave, roulette);
                break;

            default:
                break;
        }
    }

    public void OnClick()
    {
        bool isHave = GameData.customizeInfo.customizeBGInfoList.Find(o => o.customizeBGType == customize_BG.CustomizeBGType && o.have) != null;
        if (isHave)
        {
            // An owned theme is equipped by writing the shared equipped type, then the
            // NT_UpdateEquipBG notification is sent.
            GameData.customizeInfo.bgCustomizeType = customize_BG.CustomizeBGType;
            MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateEquipBG);
            return;
        }

        switch (customize_BG.CumstomizeConditionType)
        {
            case CumstomizeConditionType.CCT_Fish:
                // Only fish-priced themes can be bought here. The callback either records the
                // condition through CustomizeManager or, when the spend fails, opens
                // OpenThemeConditionUI for this theme. Other types do nothing when tapped while
                // not owned.
                Routine_Wallet.UseResource(ResourceType.RT_Fish, customize_BG.ConditionNum, _Success =>
                {
                    if (_Success)
                        MonoSingleton<CustomizeManager>.instance.SetCondition(customize_BG.CustomizeBGType, customize_BG.ConditionNum);
                    else
                        MonoSingleton<UIManager>.instance.Add<OpenThemeConditionUI>().SetInfo(customize_BG.CustomizeBGType);
                });

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Redraws from the stored row, so owned and equipped state reflect the latest GameData.
    /// </summary>
    internal override void OnUpdateCustomizeBGInfo()
    {
        SetInfo(customize_BG);
    }

    internal override void OnUpdateEquipBG()
    {
        SetInfo(customize_BG);
    }
}
