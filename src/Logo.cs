/*
 * Logo scene: applies a saved remove-ads purchase and starts ad initialisation. After waitSec, and
 * once ads are loaded (5 s at most), it either loads the game scene or shows the blind screen with a banner and
 * a game-start ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Logo : HSNotification
{
	private bool endLogo;

	public float waitSec;

	public int andVersion;

	public string keystorePass;

	public string keyaliasPass;

	public LogoBlindUI logoBlindUI;

	/// <summary>
	/// 씬 시작시...
	/// </summary>
	/// <returns></returns>
	public IEnumerator Start()
    {
		//광고 제거 구매 키 데이터 있다면 GameData.optionInfo.removeAds변경
		if (PlayerPrefs.HasKey("removeAdsKey"))
		{
			GameData.optionInfo.removeAds = true;
		}

		//모든 광고 초기화
		MonoSingleton<AdsManager>.instance.InitAds();

		StartCoroutine(NextScene());

		yield return new WaitForSeconds(waitSec);
		endLogo = true;
	}

	private IEnumerator NextScene()
	{
		// Polls every 0.1 s until Start sets endLogo after waitSec, so the logo stays up for at
		// least that long.
		while (true)
		{
			if (endLogo)
				break;
			yield return new WaitForSeconds(0.1f);
		}
		//모든 광고 가능할 때까지 대기
		float adsWaitSec = 0f;
		while (true)
		{
			// Waits until exactly three ads are loaded; with ads removed the two full-screen ads are
			// never loaded, so it does not wait for them. An ad that fails to load never counts, so
			// after 5 s the logo goes on with what has loaded.
			if (MonoSingleton<AdsManager>.instance.loadedAdsList.Count == 3 || GameData.optionInfo.removeAds || adsWaitSec >= 5f)
				break;
			adsWaitSec += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}

		//광고 제거했다면 로비로, 그렇지 않다면..광고...
		if (GameData.optionInfo.removeAds)
		{
			SceneManager.LoadScene("Scenes/Basketball");
		}
		else
		{
			if(logoBlindUI != null)
			{
				//블라인드 인터랙션
				logoBlindUI.SetActive(true);
			}
			else
			{
				Debug.Log(GameUtils_Common.GetLog("로고 블라인드 없음."));
			}
			//배너
			MonoSingleton<AdsManager>.instance.View(AdsManager.AdsType.AT_Banner);
			MonoSingleton<HSAdsManager>.instance.ViewFullAds(AdsManager.AdsType.AT_Full_GameStart);
		}
	}
}
