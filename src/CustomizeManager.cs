/*
 * Keeps per-type unlock progress for ball and background customizations in GameData.customizeInfo,
 * checked against each table row's ConditionNum, and records the equipped ball. SetCondition
 * expects an entry for the type to exist already, such as the ones Clear creates for each table
 * row.
 */
using UnityEngine;

public class CustomizeManager : MonoSingleton<CustomizeManager> {
    /// <summary>
    /// Clamps progress to 0..ConditionNum; with ConditionNum 10, progress 8 and _Value 5, the sum
    /// 13 clamps to 10, so have becomes true. have is recomputed each call, so a negative _Value
    /// can turn it back off, except for challenge-type balls.
    /// </summary>
    public void SetCondition(CustomizeBallType _Type, int _Value)
    {
        cCustomize_Ball tableData = MonoSingleton<DataTableManager>.instance.Customize_Ball.Find(o => o.CustomizeBallType == _Type);
        GameData.CustomizeBallInfo customizeInfo = GameData.customizeInfo.customizeBallInfoList.Find(o => o.customizeBallType == _Type);

        customizeInfo.progress += _Value;
        customizeInfo.progress = Mathf.Clamp(customizeInfo.progress, 0, tableData.ConditionNum);

        bool have = tableData.ConditionNum <= customizeInfo.progress;

        if (tableData.CumstomizeConditionType == CumstomizeConditionType.CCT_Challenge)
        {
            // 일단은 챌린지 깨면 바로 획득하게.
            have = true;
        }

        customizeInfo.have = have;

        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateCustomizeBallInfo);
    }

    /// <summary>
    /// Works like the ball version but without the challenge override, so have follows progress
    /// alone.
    /// </summary>
    public void SetCondition(CustomizeBGType _Type, int _Value)
    {
        cCustomize_BG tableData = MonoSingleton<DataTableManager>.instance.Customize_BG.Find(o => o.CustomizeBGType == _Type);
        GameData.CustomizeBGInfo customizeInfo = GameData.customizeInfo.customizeBGInfoList.Find(o => o.customizeBGType == _Type);

        customizeInfo.progress += _Value;
        customizeInfo.progress = Mathf.Clamp(customizeInfo.progress, 0, tableData.ConditionNum);

        bool have = tableData.ConditionNum <= customizeInfo.progress;

        customizeInfo.have = have;

        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateCustomizeBGInfo);
    }

    /// <summary>
    /// Creates missing entries for each ball and background table row, owned only if that type is
    /// the one currently equipped; existing entries keep their progress.
    /// </summary>
    public void Clear()
    {
        var ballData = MonoSingleton<DataTableManager>.instance.Customize_Ball;
        ballData.ForEach(table =>
        {
            GameData.CustomizeBallInfo ballInfo = GameData.customizeInfo.customizeBallInfoList.Find(o => o.customizeBallType == table.CustomizeBallType);

            if (ballInfo == null)
            {
                var data = new GameData.CustomizeBallInfo()
                {
                    customizeBallType = table.CustomizeBallType,
                    have = table.CustomizeBallType == GameData.customizeInfo.ballCustomizeType
                };

                GameData.customizeInfo.customizeBallInfoList.Add(data);
            }
        });
        
        var bgData = MonoSingleton<DataTableManager>.instance.Customize_BG;
        bgData.ForEach(table =>
        {
            GameData.CustomizeBGInfo bgInfo = GameData.customizeInfo.customizeBGInfoList.Find(o => o.customizeBGType == table.CustomizeBGType);

            if (bgInfo == null)
            {
                var data = new GameData.CustomizeBGInfo()
                {
                    customizeBGType = table.CustomizeBGType,
                    have = table.CustomizeBGType == GameData.customizeInfo.bgCustomizeType
                };

                GameData.customizeInfo.customizeBGInfoList.Add(data);
            }
        });
    }

    /// <summary>
    /// Sets the equipped ball without checking have.
    /// </summary>
    public void EquipBall(CustomizeBallType _Type)
    {
        GameData.customizeInfo.ballCustomizeType = _Type;
        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateEquipBall);
    }
}
