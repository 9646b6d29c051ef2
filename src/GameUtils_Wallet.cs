/*
 * Reports a resource's total as its cash plus free balance from GameData; any other resource type
 * gives 0.
 */
using UnityEngine;

public class GameUtils_Wallet : MonoBehaviour {
	public static long GetResource(ResourceType _ResourceType) {
		switch (_ResourceType) {
			case ResourceType.RT_Ice:
				return GameData.walletInfo.cashIce + GameData.walletInfo.freeIce;
			
			case ResourceType.RT_Fish:
				return GameData.walletInfo.cashFish + GameData.walletInfo.freeFish;
		}

        return 0;
	}
}
