/*
 * Keeps the mission counters in GameData in step with the unlocks of ball skins. Clear runs first.
 * It makes one zeroed entry for each MissionType and counts attendance. AddMissionValue and
 * SetMissionValue then change a counter and copy it to every skin whose table row names that
 * mission. A skin that reaches its condition is unlocked, and NT_UpdateMission is broadcast.
 */
using UnityEngine;

public class MissionManager : MonoSingleton<MissionManager>
{
    public void Clear()
    {
        // 미션 리스트 생성
        if (GameData.missionInfo.infoList.Count <= 0)
        {
            // Entries are made for the integers 0 to count-1, so they match every MissionType only
            // while the enum values run from zero with no gaps.
            int missionTypeCount = System.Enum.GetValues(typeof(MissionType)).Length;
            for (int i = 0; i < missionTypeCount; i++)
            {
                MissionType type = (MissionType)i;

                GameData.MissionDetailInfo info = new GameData.MissionDetailInfo();
                info.missionType = type;
                info.value = 0;

                GameData.missionInfo.infoList.Add(info);
            }

            GameData.missionInfo.lastAttendDay = System.DateTime.UtcNow.Day;
            AddMissionValue(MissionType.MT_Attend, 1);
        }

        // Only the UTC day-of-month number is compared; the month and year take no part.
        if (GameData.missionInfo.lastAttendDay != System.DateTime.UtcNow.Day)
        {
            GameData.missionInfo.lastAttendDay = System.DateTime.UtcNow.Day;
            AddMissionValue(MissionType.MT_Attend, 1);
        }
    }

    public void AddMissionValue(MissionType _Type, long _AddedValue)
    {
        GameData.MissionDetailInfo detail = GameData.missionInfo.infoList.Find(o => o.missionType == _Type);
        // The total is copied to each skin, not the increment. For example, a value of 4 plus 1
        // becomes 5, and every linked skin shows progress 5.
        detail.value += _AddedValue;

        GameData.customizeInfo.customizeBallInfoList.ForEach(o =>
        {
            cCustomize_Ball customizeData = MonoSingleton<DataTableManager>.instance.Customize_Ball.Find(x => x.CustomizeBallType == o.customizeBallType);

            if (customizeData.MissionType == detail.missionType)
            {
                o.progress = (int)detail.value;

                if (o.progress >= customizeData.ConditionNum)
                {
                    // The have check marks a skin as new only once, at the moment it unlocks.
                    if (o.have == false)
                    {
                        o.have = true;
                        o.newBall = true;
                    }
                }
            }
        });

        MonoSingleton<HSNotiManager>.instance.Notify<MissionType>(NotifyType.NT_UpdateMission, _Type);
    }

    public void SetMissionValue(MissionType _Type, long _Value)
    {
        GameData.MissionDetailInfo detail = GameData.missionInfo.infoList.Find(o => o.missionType == _Type);
        // Overwrites the value instead of adding to it, which suits values like a best score;
        // unlocking then works as in AddMissionValue.
        detail.value = _Value;

        GameData.customizeInfo.customizeBallInfoList.ForEach(o =>
        {
            cCustomize_Ball customizeData = MonoSingleton<DataTableManager>.instance.Customize_Ball.Find(x => x.CustomizeBallType == o.customizeBallType);

            if (customizeData.MissionType == detail.missionType)
            {
                o.progress = (int)detail.value;

                if (o.progress >= customizeData.ConditionNum)
                {
                    if (o.have == false)
                    {
                        o.have = true;
                        o.newBall = true;
                    }
                }
            }
        });

        MonoSingleton<HSNotiManager>.instance.Notify<MissionType>(NotifyType.NT_UpdateMission, _Type);
    }
}
