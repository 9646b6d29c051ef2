/*
 * Shows one ball skin and handles taps on it. SetInfo derives equipped and owned state from
 * GameData.customizeInfo and shows the badge for the ball's unlock condition. OnClick equips an
 * owned ball or starts that condition's unlock path: an ice purchase, a rewarded ad, or a mission,
 * challenge or roulette screen. The ad path runs in two steps: the click sets isPlayingAds, and
 * the reward callbacks grant progress only while that flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallList : HSNotification
{
    public float size;
    public GameObject ice;
    public GameObject fish;
    public GameObject equip;
    public GameObject roulette;
    public GameObject lockIcon;
    public GameObject video;
    public Image image;

    public Text sliderText;
    public Text iceText;
    public Text fishText;

    public Slider slider;

    private cCustomize_Ball customize_Ball;

    /// <summary>
    /// Ties an ad reward to the entry that started the ad. Entries where it is false ignore reward
    /// callbacks.
    /// </summary>
    private bool isPlayingAds = false;

    public void SetInfo(cCustomize_Ball _Customize_Ball)
    {
        customize_Ball = _Customize_Ball;
        image.sprite = GameUtils_Resource.Load<Sprite>("Image/Ball/" + customize_Ball.BallSpriteName);

        bool isEquip = GameData.customizeInfo.ballCustomizeType == customize_Ball.CustomizeBallType;
        bool isHave = GameData.customizeInfo.customizeBallInfoList.Find(o => o.customizeBallType == customize_Ball.CustomizeBallType && o.have) != null;
        // Video and roulette balls never show the lock, even when not owned.
        bool isSpecialCondition = customize_Ball.CumstomizeConditionType == CumstomizeConditionType.CCT_Video || customize_Ball.CumstomizeConditionType == CumstomizeConditionType.CCT_Roulette;
        // Clearing every badge first means a refresh after a state change shows only what the new
        // state turns on.
        GameUtils_Common.SetActive(false, ice, fish, equip, slider.gameObject, roulette, lockIcon, sliderText.gameObject);

        GameUtils_Common.SetActive(!isHave && !isSpecialCondition, lockIcon);
        GameUtils_Common.SetActive(isEquip, equip);

        switch (customize_Ball.CumstomizeConditionType)
        {
            case CumstomizeConditionType.CCT_Normal:
                GameUtils_Common.SetActive(!isEquip && !isHave, ice);
                iceText.text = customize_Ball.ConditionNum.ToString();
                break;

            case CumstomizeConditionType.CCT_Fish:
                GameUtils_Common.SetActive(!isEquip && !isHave, fish);
                fishText.text = customize_Ball.ConditionNum.ToString();
                break;

            case CumstomizeConditionType.CCT_Video:
                GameUtils_Common.SetActive(!isEquip && !isHave, slider.gameObject, sliderText.gameObject, video);
                // Video and mission progress need a CustomizeBallInfo entry for this ball, since
                // the Find result is read without a null check.
                GameData.CustomizeBallInfo videoInfo = GameData.customizeInfo.customizeBallInfoList.Find(o => o.customizeBallType == customize_Ball.CustomizeBallType);
                sliderText.text = videoInfo.progress + "/" + customize_Ball.ConditionNum;
                slider.value = (float)videoInfo.progress / customize_Ball.ConditionNum;
                break;

            case CumstomizeConditionType.CCT_Mission:
                GameUtils_Common.SetActive(!isEquip && !isHave, slider.gameObject, sliderText.gameObject);
                GameData.CustomizeBallInfo missionInfo = GameData.customizeInfo.customizeBallInfoList.Find(o => o.customizeBallType == customize_Ball.CustomizeBallType);
                sliderText.text = missionInfo.progress + "/" + customize_Ball.ConditionNum;
                slider.value = (float)missionInfo.progress / customize_Ball.ConditionNum;
                break;

            case CumstomizeConditionType.CCT_Challenge:
                GameUtils_Common.SetActive(!isEquip && !isHave, slider.gameObject, sliderText.gameObject);
                GameData.CustomizeBallInfo challengeInfo = GameData.customizeInfo.customizeBallInfoList.Find(o => o.customizeBallType == customize_Ball.CustomizeBallType);
                // Challenge progress is shown against a fixed target of 1, not ConditionNum, so
                // progress 0 reads "0/1" with the slider at 0.
                sliderText.text = challengeInfo.progress + "/" + 1;
                slider.value = (float)challengeInfo.progress / 1;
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
        bool isHave = GameData.customizeInfo.customizeBallInfoList.Find(o => o.customizeBallType == customize_Ball.CustomizeBallType && o.have) != null;
        if (isHave)
        {
            // Owned balls are equipped through CustomizeManager. Nothing else happens on the tap.
            MonoSingleton<CustomizeManager>.instance.EquipBall(customize_Ball.CustomizeBallType);
            return;
        }

        GameData.CustomizeBallInfo ballInfo = GameData.customizeInfo.customizeBallInfoList.Find(o => o.customizeBallType == customize_Ball.CustomizeBallType);
        switch (customize_Ball.CumstomizeConditionType)
        {
            case CumstomizeConditionType.CCT_Normal:
                // Normal balls cost ConditionNum ice. On success CustomizeManager records the
                // condition. A failed spend does nothing here.
                Routine_Wallet.UseResource(ResourceType.RT_Ice, customize_Ball.ConditionNum, _Success =>
                {
                    if (_Success)
                        MonoSingleton<CustomizeManager>.instance.SetCondition(customize_Ball.CustomizeBallType, customize_Ball.ConditionNum);
                });

                break;

            case CumstomizeConditionType.CCT_Video:
                // The ad starts only from the confirm callback of VideoSodaConditionUI, and the
                // flag is set just before it so the reward callback accepts it.
                MonoSingleton<UIManager>.instance.Add<VideoSodaConditionUI>().Set(customize_Ball.CustomizeBallType, () =>
                {
                    isPlayingAds = true;
                    MonoSingleton<HSAdsManager>.instance.ViewRewardAds(AdsManager.AdsType.AT_Reward_CustomVideoBall);
                });

                break;

            case CumstomizeConditionType.CCT_Mission:
                MonoSingleton<UIManager>.instance.Add<MissionSodaConditionUI>().SetInfo(customize_Ball.CustomizeBallType);
                break;

            case CumstomizeConditionType.CCT_Challenge:
                MonoSingleton<UIManager>.instance.Add<ChallengeUI>("Challenge");
                break;

            case CumstomizeConditionType.CCT_Roulette:
                MonoSingleton<UIManager>.instance.Add<RouletteUI>();
                break;

            default:
                break;
        }
    }

    private void SetHave()
    {
    }

    internal override void OnUpdateCustomizeBallInfo()
    {
        SetInfo(customize_Ball);
    }

    internal override void OnUpdateEquipBall()
    {
        SetInfo(customize_Ball);
    }

    internal override void OnRewardSuccess(AdsManager.AdsType _AdsType)
    {
        // Balls with other condition types ignore rewards, even when some other entry started the
        // ad.
        if (customize_Ball.CumstomizeConditionType != CumstomizeConditionType.CCT_Video)
            return;

        if (isPlayingAds == false)
            return;

        switch (_AdsType)
        {
            case AdsManager.AdsType.AT_Reward_CustomVideoBall:
                var cAds_ball = MonoSingleton<DataTableManager>.instance.Ads.Find(o => o.AdsType == _AdsType);

                // Each successful CustomVideoBall reward passes progress 1 to CustomizeManager for
                // this ball.
                MonoSingleton<CustomizeManager>.instance.SetCondition(customize_Ball.CustomizeBallType, 1);
                break;

            default:
                break;
        }
        // The flag is cleared after any reward while it was set, including rewards of other ad
        // types, which grant nothing.
        isPlayingAds = false;
    }

    /// <summary>
    /// An empty or closed ad also clears the flag, so a later reward for another request is not
    /// credited here.
    /// </summary>
    internal override void OnRewardEmpty(AdsManager.AdsType _AdsType)
    {
        isPlayingAds = false;
    }

    internal override void OnRewardClosed(AdsManager.AdsType _AdsType)
    {
        isPlayingAds = false;
    }
}
