/*
 * Shows total ice and total fish, each free plus cash, and refreshes them on wallet update
 * notifications.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceUI : HSNotification
{
    public Text iceText;
    public Text fishText;

    protected override void AwakeBody()
    {
        OnUpdateWalletInfo();
    }

    internal override void OnUpdateWalletInfo()
    {
        GameData.WalletInfo info = GameData.walletInfo;

        // Either text may be unassigned. The "##,0" format adds group separators and shows 0 for
        // zero, so 12345 becomes 12,345.
        if (iceText != null)
            iceText.text = (info.freeIce + info.cashIce).ToString("##,0");

        if (fishText != null)
            fishText.text = (info.freeFish + info.cashFish).ToString("##,0");
    }

    public void OnShop()
    {
        MonoSingleton<UIManager>.instance.Add<ShopUI>();
    }
}
