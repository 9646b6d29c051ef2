/*
 * Collects the RectTransforms of its direct children at Start, in hierarchy order, then calls
 * Reposition, which walks that list according to the horizontal and vertical flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class Table : MonoBehaviour
{
    public bool      isHorizontal;
    public bool      isVertical;

    public int       cellCount;
    public float     interval;

    public List<RectTransform> rectTransList = new List<RectTransform>();

    private void Start()
    {
        Transform tTrans = transform;

        // Children added after Start are left out of rectTransList unless they are added to it
        // directly.
        int count = tTrans.childCount;
        for (int i = 0; i < count; i++)
        {
            RectTransform child = tTrans.GetChild(i).GetComponent<RectTransform>();
            rectTransList.Add(child);
        }

        Reposition();
    }

    public void Reposition()
    {
        if (rectTransList.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < rectTransList.Count; i++)
        {
            RectTransform tTrans = rectTransList[i];
            if (isHorizontal)
            {
                continue;
            }

            if (isVertical)
            {
                
            }
        }
    }
}
