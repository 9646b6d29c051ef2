/*
 * Tracks a timed bonus cycle kept in GameData.bonusInfo, which moves from BT_Game1 through BT_X2,
 * BT_X4 and BT_X6 to BT_Wait, and works out which bonus table row applies right now. Init repairs
 * the saved state at startup and then starts BonusTimer, which checks once per second whether the
 * nextTick deadline or the active bonus duration has run out. NextBonus advances the stage. The
 * GetIce and GetKeepSec getters read the row one step behind nextBonusType, and fall back to fixed
 * defaults when viewAD is false. Changes are announced to listeners through HSNotiManager.
 */
using System.Collections;
using UnityEngine;

public class BonusManager : MonoSingleton<BonusManager>
{
    /// <summary>
    /// Holds the BonusTimer coroutine handle, which Init passes by ref to
    /// GameUtils_Common.StartCoroutine.
    /// </summary>
    private IEnumerator bonusTimer;

    /// <summary>
    /// Normalises loaded bonus state. A missing type, an unset nextTick of 0 or a nextTick already
    /// in the past resets the cycle to BT_Game1 with no deadline. Otherwise an X2, X4 or X6 bonus
    /// whose duration ran out in the meantime is ended. Only after this does it notify and start
    /// the timer.
    /// </summary>
    public override void Init()
    {
        if (GameData.bonusInfo.nextBonusType == BonusType.BT_None)
        {
            GameData.bonusInfo.nextBonusType = BonusType.BT_Game1;
            SetNextTick(0);
        }
        else
        {
            if (GameData.bonusInfo.nextTick == 0)
            {
                GameData.bonusInfo.nextBonusType = BonusType.BT_Game1;
                SetNextTick(0);
            }
            else
            {
                if (GameData.bonusInfo.nextTick != 0 && GameData.bonusInfo.nextTick < GameUtils_Common.GetCurTick())
                {
                    GameData.bonusInfo.nextBonusType = BonusType.BT_Game1;
                    SetNextTick(0);
                }
                else
                {
                    switch (GameData.bonusInfo.nextBonusType)
                    {
                        case BonusType.BT_X2:
                        case BonusType.BT_X4:
                        case BonusType.BT_X6:
                            {
                                long keepSec = GetKeepSec();
                                // The bonus started at startViewADTick and lasts GetKeepSec
                                // seconds; with keepSec 30 it ends at startViewADTick +
                                // ToTick(30), and if that point is already behind the current tick
                                // the bonus is closed.
                                if (GameData.bonusInfo.viewAD && GameData.bonusInfo.startViewADTick + GameUtils_Common.ToTick(keepSec) < GameUtils_Common.GetCurTick())
                                {
                                    EndBonusTime();
                                }
                            }
                            break;
                        case BonusType.BT_Game1:
                            break;
                    }
                }
            }
        }

        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateBonus);

        GameUtils_Common.StartCoroutine(true, this, BonusTimer(), ref bonusTimer);
    }

    /// <summary>
    /// Loops forever, waking once per second. A passed nextTick deadline takes priority and resets
    /// the cycle to BT_Game1. Otherwise, while an ad bonus is active, it either ends the bonus or
    /// broadcasts the ticks left.
    /// </summary>
    IEnumerator BonusTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            if (GameData.bonusInfo.nextTick != 0 && GameData.bonusInfo.nextTick < GameUtils_Common.GetCurTick())
            {
                Debug.Log(GameUtils_Common.GetLog("넥스트 틱이 지났었음2"));
                GameData.bonusInfo.nextBonusType = BonusType.BT_Game1;
                SetNextTick(0);
            }
            else
            {
                switch (GameData.bonusInfo.nextBonusType)
                {
                    case BonusType.BT_X2:
                    case BonusType.BT_X4:
                    case BonusType.BT_X6:
                    case BonusType.BT_Wait:
                        {
                            long keepSec = GetKeepSec();
                            // GetKeepSec returns 0 when viewAD is false, but both branches below
                            // also require viewAD, so nothing happens in that case.
                            long remainTick = GameData.bonusInfo.startViewADTick + GameUtils_Common.ToTick(keepSec) - GameUtils_Common.GetCurTick();
                            if (GameData.bonusInfo.viewAD && remainTick <= 0)
                            {
                                Debug.Log(GameUtils_Common.GetLog(GameData.bonusInfo.nextBonusType, " 의 지속시간이 끝났따.2"));
                                EndBonusTime();
                            }
                            // Reuses the remainTick computed before EndBonusTime ran; once a bonus
                            // ends, viewAD is false, so no remaining-time notice follows in the
                            // same pass.
                            if (GameData.bonusInfo.viewAD && remainTick > 0)
                            {
                                MonoSingleton<HSNotiManager>.instance.Notify<long>(NotifyType.NT_RemainBonusTime, remainTick);
                            }
                        }
                        break;
                    case BonusType.BT_Game1:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Steps Game1 to X2, X2 to X4 and X4 to X6. From X6 it goes to BT_Wait while nextTick has not
    /// passed or is 0, and back to BT_Game1 once it has. BT_Wait and other types stay unchanged,
    /// but the update notice is sent every time.
    /// </summary>
    public void NextBonus()
    {
        switch (GameData.bonusInfo.nextBonusType)
        {
            case BonusType.BT_X2:
                GameData.bonusInfo.nextBonusType = BonusType.BT_X4;
                break;
            case BonusType.BT_X4:
                GameData.bonusInfo.nextBonusType = BonusType.BT_X6;
                break;
            case BonusType.BT_X6:
                if (GameData.bonusInfo.nextTick != 0 && GameData.bonusInfo.nextTick < GameUtils_Common.GetCurTick())
                {
                    GameData.bonusInfo.viewAD = false;
                    GameData.bonusInfo.nextBonusType = BonusType.BT_Game1;
                }
                else
                {
                    GameData.bonusInfo.nextBonusType = BonusType.BT_Wait;
                }
                break;
            // Entering X2 from Game1 clears viewAD, so the getters return their defaults until
            // viewAD is set true again.
            case BonusType.BT_Game1:
                GameData.bonusInfo.viewAD = false;
                GameData.bonusInfo.nextBonusType = BonusType.BT_X2;
                break;
        }
        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateBonus);
    }

    /// <summary>
    /// A value of 0 means no deadline: BonusTimer and NextBonus skip the expiry test for it, and
    /// the BT_Wait getter branches get a negative remainder and fall back.
    /// </summary>
    public void SetNextTick(long _NextTick)
    {
        GameData.bonusInfo.nextTick = _NextTick;
    }

    /// <summary>
    /// Reads the row one step behind nextBonusType in the X2, X4, X6 cycle: X4 reads X2, X6 reads
    /// X4, and X2 wraps to X6. In BT_Wait the X6 row applies only while nextTick is still ahead.
    /// Without viewAD, or in any other state, the result is 1. Each lookup expects a Bonus row for
    /// that type.
    /// </summary>
    public int GetIceValue()
    {
        if (GameData.bonusInfo.viewAD)
        {
            switch (GameData.bonusInfo.nextBonusType)
            {
                case BonusType.BT_X2:
                    return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X6).GetIceValue;
                case BonusType.BT_X4:
                    return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X2).GetIceValue;
                case BonusType.BT_X6:
                    return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X4).GetIceValue;
                case BonusType.BT_Wait:
                    long remainTick = GameData.bonusInfo.nextTick - GameUtils_Common.GetCurTick();

                    if (remainTick > 0)
                    {
                        return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X6).GetIceValue;
                    }

                    return 1;
                default:
                    return 1;
            }
        }

        return 1;
    }

    /// <summary>
    /// Uses the same row selection as GetIceValue, with "Ice1" as the fallback.
    /// </summary>
    public string GetIcePrefabName()
    {
        if (GameData.bonusInfo.viewAD)
        {
            switch (GameData.bonusInfo.nextBonusType)
            {
                case BonusType.BT_X2:
                    return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X6).IcePrefabName;
                case BonusType.BT_X4:
                    return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X2).IcePrefabName;
                case BonusType.BT_X6:
                    return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X4).IcePrefabName;
                case BonusType.BT_Wait:
                    long remainTick = GameData.bonusInfo.nextTick - GameUtils_Common.GetCurTick();

                    if (remainTick > 0)
                    {
                        return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X6).IcePrefabName;
                    }

                    return "Ice1";
                default:
                    return "Ice1";
            }

        }

        return "Ice1";
    }
        
    /// <summary>
    /// Uses the same row selection and converts the row's HexColor with GameUtils_Common.ToColor;
    /// the fallback is opaque black.
    /// </summary>
    public Color GetIcePrefabColor()
    {
        if (GameData.bonusInfo.viewAD)
        {
            switch (GameData.bonusInfo.nextBonusType)
            {
                case BonusType.BT_X2:
                    return GameUtils_Common.ToColor(MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X6).HexColor);
                case BonusType.BT_X4:
                    return GameUtils_Common.ToColor(MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X2).HexColor);
                case BonusType.BT_X6:
                    return GameUtils_Common.ToColor(MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X4).HexColor);
                case BonusType.BT_Wait:
                    long remainTick = GameData.bonusInfo.nextTick - GameUtils_Common.GetCurTick();

                    if (remainTick > 0)
                    {
                        return GameUtils_Common.ToColor(MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X6).HexColor);
                    }

                    return new Color32(0, 0, 0, 255);
                default:
                    return new Color32(0, 0, 0, 255);
            }
        }
        else
        {
            return new Color32(0, 0, 0, 255);
        }
    }

    /// <summary>
    /// Uses the same row selection, with "item_ice1" as the fallback.
    /// </summary>
    public string GetIceImageName()
    {
        if (GameData.bonusInfo.viewAD)
        {
            switch (GameData.bonusInfo.nextBonusType)
            {
                case BonusType.BT_X2:
                    return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X6).IceImageName;
                case BonusType.BT_X4:
                    return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X2).IceImageName;
                case BonusType.BT_X6:
                    return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X4).IceImageName;
                case BonusType.BT_Wait:
                    long remainTick = GameData.bonusInfo.nextTick - GameUtils_Common.GetCurTick();

                    if (remainTick > 0)
                    {
                        return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X6).IceImageName;
                    }

                    return "item_ice1";
                default:
                    return "item_ice1";
            }
        }

        return "item_ice1";
    }

    /// <summary>
    /// Returns the duration in seconds by the same row selection, or 0 when no bonus applies; Init
    /// and BonusTimer add ToTick of it to startViewADTick.
    /// </summary>
    public long GetKeepSec()
    {
        if (GameData.bonusInfo.viewAD)
        {
            switch (GameData.bonusInfo.nextBonusType)
            {
                case BonusType.BT_X2:
                    return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X6).KeepSec;
                case BonusType.BT_X4:
                    return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X2).KeepSec;
                case BonusType.BT_X6:
                    return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X4).KeepSec;
                case BonusType.BT_Wait:
                    long remainTick = GameData.bonusInfo.nextTick - GameUtils_Common.GetCurTick();

                    if (remainTick > 0)
                    {
                        return MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == BonusType.BT_X6).KeepSec;
                    }

                    return 0;
                default:
                    return 0;
            }
        }

        return 0;
    }

    /// <summary>
    /// Restarts the cycle at BT_X2 rather than BT_Game1 and clears the ad start. The end notice is
    /// sent before the general update.
    /// </summary>
    public void EndBonusTime()
    {
        GameData.bonusInfo.nextBonusType = BonusType.BT_X2;
        GameData.bonusInfo.viewAD = false;
        GameData.bonusInfo.startViewADTick = 0;
        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_EndBonusTime);
        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateBonus);
    }
}
