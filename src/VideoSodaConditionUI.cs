/*
 * Shows progress toward a video-unlocked ball as text and as a slider, and stores a callback that
 * OnWatch runs before closing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VideoSodaConditionUI : MonoBehaviour
{
    public Text sliderText;
    public Slider slider;

    System.Action cb;

    public void Set(CustomizeBallType _BallType, System.Action _CB)
    {
        cCustomize_Ball customizeBall = DataTableManager.instance.Customize_Ball.Find(o => o.CustomizeBallType == _BallType);

        GameData.CustomizeBallInfo customize = GameData.customizeInfo.customizeBallInfoList.Find(o => o.customizeBallType == _BallType);

        sliderText.text = string.Format("{0}/{1}", customize.progress, customizeBall.ConditionNum);
        // The float cast keeps the fraction. For example, progress 3 of ConditionNum 5 shows "3/5"
        // and a slider value of 0.6.
        slider.value = (float)(customize.progress) / customizeBall.ConditionNum;

        cb = _CB;
    }

    public void OnWatch()
    {
        // Set must have run first to store cb.
        cb();
        OnCloseUI();
    }

    public void OnCloseUI()
    {
        MonoSingleton<UIManager>.instance.Remove<VideoSodaConditionUI>();
    }
}
