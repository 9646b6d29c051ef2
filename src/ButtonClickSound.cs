/*
 * At Start, adds a click-sound listener to the Button on the same object; objects without a Button
 * are left unchanged.
 */
using UnityEngine.UI;
using UnityEngine;

public class ButtonClickSound : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Button _Btn = base.GetComponent<Button>();

        if (null == _Btn)
        {
            return;
        }

        _Btn.onClick.AddListener(() =>
        {
            MonoSingleton<SoundManager>.instance.Play(SoundType.ST_ButtonClick);
        });
    }
}
