/*
 * Applies the equipped background customization: it looks up the table row, sets the background
 * material's two gradient colors and swaps in the row's background object prefab. Runs on Awake
 * and again whenever the equipped background changes.
 */
using UnityEngine;

public class BGManager : MonoSingleton<BGManager>
{    
    public SpriteRenderer bg;

    public GameObject bgObjectRoot;

    protected override void AwakeBody()
    {
        SetInfo();
    }

    public void SetInfo()
    {
        var tBGType = GameData.customizeInfo.bgCustomizeType;
        var tData = MonoSingleton<DataTableManager>.instance.Customize_BG.Find(o => o.CustomizeBGType == tBGType);

        Color tTopColor = GameUtils_Common.ToColor(tData.TopHexColor);
        Color tBottomColor = GameUtils_Common.ToColor(tData.BottomHexColor);

        bg.material.SetColor("_Color2", tTopColor);
        bg.material.SetColor("_Color", tBottomColor);

        // Old children are destroyed first, so repeated calls leave only one background object.
        GameUtils_Common.DestroyChild(bgObjectRoot.transform);
        var objectName = "Prefab/BGObject/" + tData.BGObjectName;
        var tObject = GameUtils_Resource.Load<GameObject>(objectName);
        GameUtils_Common.AddChild<Transform>(bgObjectRoot, tObject);
    }

    internal override void OnUpdateEquipBG()
    {
        SetInfo();
    }
}
