/*
 * Builds one titled section of the background customization list and stacks it under the sections
 * before it. Awake reads the title and every Customize_BG row for its condition type from the data
 * tables, spawns one BGList per row under the grid, and adds up its height. Start then shifts the
 * section down by the heights of its earlier siblings. ScrollViewContent reads the same height
 * fields to size the scroll area.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BGGroup : MonoBehaviour
{
    /// <summary>
    /// Picks both the Customize row that gives the title and the Customize_BG rows to spawn. A
    /// Customize row with this type must exist, because TitleName is read from Find's result
    /// without a null check.
    /// </summary>
    public CumstomizeConditionType conditionType;

    public Text titleText;

    public GridLayoutGroup grid;
    /// <summary>
    /// Starts from the inspector value, then Awake adds each item's size and, for every section but
    /// the first, interval. Later siblings and ScrollViewContent.Resize read it, so it must be
    /// final before any Start runs.
    /// </summary>
    public float height;

    public float interval;

    private ScrollViewContent scrollViewContent;

    // Awake fills the group and takes its height (with the gap above it); Start places it. Every sibling's
    // Awake has run before any Start, so SetPosition and Resize read complete heights.
    private void Awake()
    {
        if (grid == null)
        {
            grid = GetComponentInChildren<GridLayoutGroup>();
        }

        scrollViewContent = GetComponentInParent<ScrollViewContent>();

        titleText.text = MonoSingleton<DataTableManager>.instance.Customize.Find(o => o.CumstomizeConditionType == conditionType).TitleName;

        List<cCustomize_BG> customizeBGList = MonoSingleton<DataTableManager>.instance.Customize_BG.FindAll(o => o.CumstomizeConditionType == conditionType);

        GameObject bgList = GameUtils_Resource.Load("UI/Customize/CustomizeBGList");
        for (int i = 0; i < customizeBGList.Count; i++)
        {
            var tempList = (GameUtils_Common.AddChild<BGList>(grid.gameObject, bgList));
            tempList.SetInfo(customizeBGList[i]);

            height += tempList.size;
        }

        if (transform.GetSiblingIndex() != 0)
            height += interval;
    }

    private void Start()
    {
        grid.SetLayoutVertical();
        SetPosition();

        // Only a CCT_Fish section calls Resize. Resize subtracts from offsetMin on every call, so
        // each extra caller would lower the content's bottom edge again.
        if (conditionType == CumstomizeConditionType.CCT_Fish)
            scrollViewContent.Resize();
    }

    private float GetRectTransfomHeight(RectTransform _RT)
    {
        List<BGList> subRectList = new List<BGList>();
        _RT.GetComponentsInChildren<BGList>(subRectList);
        List<RectTransform> rtList = new List<RectTransform>();
        subRectList.ForEach(o => { rtList.Add(o.GetComponent<RectTransform>()); });

        float maxY = 0, minY = 0;
        Transform canvas = MonoSingleton<GameManager>.instance.transform;

        for (int i = 0; i < rtList.Count; i++)
        {
            Vector2 nowPosition = canvas.InverseTransformPoint(rtList[i].position);
            Vector2 nowLocalPosition = canvas.InverseTransformPoint(rtList[i].localPosition);
            Vector2 nowposition2 = rtList[i].TransformPoint(rtList[i].localPosition);
            Vector2 nowlocalPosition2 = rtList[i].TransformPoint(rtList[i].position);

            var maxCalc = rtList[i].offsetMax.y + nowPosition.y;
            var minCalc = rtList[i].offsetMin.y + nowPosition.y;
            if (maxY < maxCalc)
                maxY = maxCalc;

            if (minY > minCalc)
                minY = minCalc;
        }

        var result = Mathf.Abs(maxY - minY);
        return result;
    }

    private void SetPosition()
    {
        RectTransform rt = (RectTransform)transform;

        var index = rt.GetSiblingIndex();
        var offsetY = 0f;

        // The array is indexed by sibling position, which lines up only when the parent's children
        // are these sections in sibling order. Example: for the third section, with earlier
        // heights 300 and 420 and an interval of 20, offsetY is 300 + 420 + 20 = 740.
        BGGroup[] group = transform.parent.GetComponentsInChildren<BGGroup>();
        for (int i = 0; i < index; i++)
        {
            offsetY += group[i].height;
        }

        if (index != 0)
        {
            offsetY += interval;
        }

        // Subtracts from the current localPosition rather than setting it, so the shift is
        // relative to where the prefab placed the section.
        rt.localPosition -= new Vector3(0, offsetY, 0);
    }
}
