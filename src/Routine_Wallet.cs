/*
 * Static helpers for the two currencies, ice and fish, each kept as separate free and cash
 * balances. The add methods credit one balance and broadcast NT_UpdateWalletInfo; fish also counts
 * toward the total-fish mission. UseResource checks the combined balance, reports the result
 * through its callback, and spends free currency before cash.
 */
using UnityEngine;
using System;

public class Routine_Wallet
{
    public static void AddIce(bool _Free, long _AddedIce)
    {
        if(_Free)
        {
            GameData.walletInfo.freeIce += _AddedIce;
        }
        else
        {
            GameData.walletInfo.cashIce += _AddedIce;
        }

        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateWalletInfo);
    }

    public static void AddFish(bool _Free, long _AddedFish)
    {
        if (_Free)
        {
            GameData.walletInfo.freeFish += _AddedFish;
        }
        else
        {
            GameData.walletInfo.cashFish += _AddedFish;
        }

        MonoSingleton<MissionManager>.instance.AddMissionValue(MissionType.MT_TotalFish, _AddedFish);

        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateWalletInfo);
    }

    public static void UseResource(ResourceType _Type, long _Value, Action<bool> _CB)
    {
        // When the balance is short, the callback gets false and nothing is taken; for ice only,
        // the shop opens as well.
        if (GameUtils_Wallet.GetResource(_Type) < _Value)
        {
            if (_Type == ResourceType.RT_Ice)
            {
                long defecit = _Value - GameUtils_Wallet.GetResource(_Type);
                MonoSingleton<UIManager>.instance.Add<ShopUI>();
            }

            _CB(false);
        }
        else
        {
            switch (_Type)
            {
                case ResourceType.RT_Ice:
                    // Free currency is spent first: paying 40 from 30 free and 50 cash leaves 0
                    // free and 40 cash.
                    if (GameData.walletInfo.freeIce >= _Value)
                    {
                        GameData.walletInfo.freeIce -= _Value;
                    }
                    else
                    {
                        _Value -= GameData.walletInfo.freeIce;
                        GameData.walletInfo.freeIce = 0;
                        GameData.walletInfo.cashIce -= _Value;
                    }
                    break;
                case ResourceType.RT_Fish:
                    if (GameData.walletInfo.freeFish >= _Value)
                    {
                        GameData.walletInfo.freeFish -= _Value;
                    }
                    else
                    {
                        _Value -= GameData.walletInfo.freeFish;
                        GameData.walletInfo.freeFish = 0;
                        GameData.walletInfo.cashFish -= _Value;
                    }
                    break;
            }
            // The callback runs before the wallet notification, so listeners see any changes the
            // callback makes.
            _CB(true);
            MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateWalletInfo);
        }
    }
}
