/*
 * Builds one titled section of the ball customization grid and places it below earlier sections.
 * Awake spawns a BallList for every Customize_Ball row of its condition type and derives the
 * section height from full grid rows. Start shifts the section by the heights of the siblings
 * before it. ScrollViewContent sums these heights to size the scroll area.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallGroup : MonoBehaviour
{
    public CumstomizeConditionType conditionType;
    public GridLayoutGroup grid;

    public Text titleText;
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

        List<cCustomize_Ball> customizeBallList = MonoSingleton<DataTableManager>.instance.Customize_Ball.FindAll(o => o.CumstomizeConditionType == conditionType);

        GameObject ballList = GameUtils_Resource.Load("UI/Customize/CustomizeBallList");
        float itemSize = 0;
        for (int i = 0; i < customizeBallList.Count; i++)
        {
            var tempBallList = (GameUtils_Common.AddChild<BallList>(grid.gameObject, ballList));
            tempBallList.SetInfo(customizeBallList[i]);
            // Only the last item's size is kept, so every item in a section is taken to be the
            // same size. An empty section leaves it at 0 and gives height 0.
            itemSize = tempBallList.size;
        }

        //아이콘 줄이 딱 떨어졌을 때
        if (customizeBallList.Count % grid.constraintCount == 0)
        {
            // grid.constraintCount must be above zero, because the integer modulo above divides by
            // it. Example: 6 items, 3 per row and size 150 give 6 * 150 / 3 = 300.
            height = customizeBallList.Count * itemSize / grid.constraintCount;
        }
        else
        {
            // A partial row is rounded up to a full row: 7 items at 3 per row become 7 + (3 - 1) =
            // 9 slots, and 9 * 150 / 3 = 450, which is three rows.
            height = (customizeBallList.Count + (grid.constraintCount - customizeBallList.Count % grid.constraintCount)) * itemSize / grid.constraintCount;
        }

        if (transform.GetSiblingIndex() != 0)
            height += interval;
    }

    private void Start()
    {
        grid.SetLayoutVertical();
        SetPosition();

        // Only the CCT_Roulette section triggers Resize, so the content grows once per such
        // section.
        if (conditionType == CumstomizeConditionType.CCT_Roulette)
            scrollViewContent.Resize();
    }

    private float GetRectTransfomHeight(RectTransform _RT)
    {
        List<BallList> subRectList = new List<BallList>();
        _RT.GetComponentsInChildren<BallList>(subRectList);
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

        // Indexing by sibling position assumes the parent's children are ball sections in sibling
        // order.
        BallGroup[] ballGroups = transform.parent.GetComponentsInChildren<BallGroup>();
        for (int i = 0; i < index; i++)
        {
            offsetY += ballGroups[i].height;
        }

        if (index != 0)
        {
            offsetY += interval;
        }

        rt.localPosition -= new Vector3(0, offsetY, 0);
    }
}
