/*
 * Base component for screens that react to game events: on Awake it registers with the
 * HSNotiManager singleton, runs the subclass setup hooks, then lays out its "Top" panels. On
 * destroy it unregisters and runs the teardown hooks in reverse order. The internal virtual On...
 * methods are empty defaults that subclasses override only for the events they need. AwakeTop and
 * OnBuyRemoveAds share topList, so the downward offset and its reset act on the same panels.
 */
using UnityEngine;
using System.Collections.Generic;

public class HSNotification : MonoBehaviour
{
	/// <summary>
	/// Filled only in AwakeTop, so panels created after Awake are never offset or reset.
	/// </summary>
	private List<Transform> topList = new List<Transform>();
	

    private void Awake()
    {
        // Paired with RemoveNotification in OnDestroy, so the manager drops this component when it
        // is destroyed.
        MonoSingleton<HSNotiManager>.instance.AddNotification(this);

        AwakeBodySingleton();
        AwakeBody();
        AwakeTop();
    }

    protected virtual void AwakeTop() 
    {
        // Passing true also collects inactive children, so hidden "Top" panels get offset too.
        Transform[] children = this.GetComponentsInChildren<Transform>(true);

        for (int i=0; i<children.Length; ++i)
        {
            // Exact name match at any depth below this object.
            if (children[i].gameObject.name == "Top")
                topList.Add(children[i]);
        }

        if (topList.Count > 0)
        {
            if (GameData.optionInfo.removeAds)
            {
                topList.ForEach(delegate (Transform o) {
                    o.localPosition = Vector3.zero;
                });
            }
            else
            {
                topList.ForEach(delegate (Transform o) {
                    // Overwrites the whole local position, so any x or z offset is lost; a panel
                    // is always placed at (0, -150, 0).
                    o.localPosition = new Vector3(0.0f, -150.0f, 0.0f);
                });
            }
        }
    }

	protected virtual void AwakeBodySingleton()
	{
	}

	protected virtual void AwakeBody()
	{
	}

	void OnDestroy()
    {
        MonoSingleton<HSNotiManager>.instance.RemoveNotification(this);

        // Teardown runs body first, then singleton, the reverse of Awake's setup order.
        OnDestroyBody();
        OnDestroyBodySingleton();
    }

	protected virtual void OnDestroyBodySingleton()
	{
	}

	protected virtual void OnDestroyBody()
	{

	}

    internal virtual void OnUpdateWalletInfo()
    {

    }

    internal virtual void OnGameStartUI()
    {

    }

    internal virtual void OnGoalIceBasket()
    {

    }

    internal virtual void OnUpdateBonus()
    {

    }

    internal virtual void OnStartDrag()
    {

    }

    internal virtual void OnBumped(Vector3 _Pos)
    {

    }

    internal virtual void OnUpdateBestScore()
    {

    }

    internal virtual void OnGoal(Vector3 _Pos)
    {

    }

    internal virtual void OnRemainBonusTime(long _RemainTick)
    {

    }

    internal virtual void OnEndBonusTime()
    {

    }

    internal virtual void OnUpdateEquipBall()
    {

    }

    internal virtual void OnUpdateEquipBG()
    {

    }

    internal virtual void OnUpdateCustomizeBallInfo()
    {

    }

    internal virtual void OnUpdateCustomizeBGInfo()
    {

    }

    internal virtual void OnFinishChallenge(ChallengeGameType _ChallengeGameType, int _Stage)
    {

    }

	internal virtual void OnEndGame()
	{

	}

    internal virtual void OnFinishMission(MissionType _MissionType)
    {
        
    }

    internal virtual void OnUpdateMission(MissionType _MissionType)
    {

    }

	internal virtual void OnBuyRemoveAds()
    {
        // Overrides should call the base method, or the collected panels stay at y -150 after the
        // purchase.
        if (topList.Count > 0)
        {
            topList.ForEach(delegate (Transform o) {
                o.localPosition = Vector3.zero;
            });
        }
    }

	internal virtual void OnUpdateVolume()
    {

    }
    
	internal virtual void OnUpdateVibrate()
    {

    }

	internal virtual void OnViewBestScoreEffect()
    {

    }

	internal virtual void OnAttackBonusAnimal(Vector2 _Pos)
    {

    }

	internal virtual void OnChallengeRestart()
    {

    }

	internal virtual void OnUpdateWaitChallengeTime()
    {

    }

	internal virtual void OnChallengeUpdateLife()
    {

    }

	internal virtual void OnUpdateChallengeInfo()
    {

    }

	internal virtual void OnUpdateChallengeBounce()
    {

    }

	internal virtual void OnUpdateChallengeScore()
    {

    }

	/// <summary>
	/// The AdsType argument lets an override tell which ad produced the result.
	/// </summary>
	internal virtual void OnRewardSuccess(AdsManager.AdsType _AdsType)
    {

    }

	internal virtual void OnRewardEmpty(AdsManager.AdsType _AdsType)
    {

    }

	internal virtual void OnRewardClosed(AdsManager.AdsType _AdsType)
    {

    }

	internal virtual void OnFullSuccess(AdsManager.AdsType _AdsType)
    {

    }

    internal virtual void OnRewardLoadEnd(AdsManager.AdsType _AdsType)
    {

    }
}
