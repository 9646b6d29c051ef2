/*
 * Sizes the scroll content to the stacked customization sections. Resize adds up the height of
 * every BGGroup or BallGroup below it, depending on which flag is set, and lowers the content's
 * bottom edge by that total plus 100. The sections call it from Start, after all their heights are
 * set.
 */
using UnityEngine;

public class ScrollViewContent : MonoBehaviour
{
    public bool isBG = false;
    public bool isBall = false;

    public void Resize()
    {
        RectTransform rt = (RectTransform)transform;

        // isBG is checked first, so with both flags set only background sections count. With
        // neither set, Resize does nothing.
        if (isBG)
        {
            BGGroup[] bgGroups = GetComponentsInChildren<BGGroup>();

            float height = 0;
            for (int i = 0; i < bgGroups.Length; i++)
            {
                height += bgGroups[i].height;
            }

            // Because it subtracts, each call extends the content further. Heights 300 and 440
            // move the bottom edge down by 840.
            rt.offsetMin -= new Vector2(0, height + 100);
        }
        else if (isBall)
        {
            BallGroup[] ballGroups = GetComponentsInChildren<BallGroup>();

            float height = 0;
            for (int i = 0; i < ballGroups.Length; i++)
            {
                height += ballGroups[i].height;
            }

            rt.offsetMin -= new Vector2(0, height + 100);
        }
    }

}
