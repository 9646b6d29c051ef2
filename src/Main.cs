/*
 * Runs a test screen where each public method is a button target that forwards to GPGSManager or
 * BillingManager. The sign-in result is logged through SetText into the Text found under this
 * object. Start must run before any logging, because it is what fills that field.
 */
using UnityEngine;
using UnityEngine.UI;


public class Main : MonoBehaviour {



	Text text;

	// Use this for initialization
	void Start () {


		text = GetComponentInChildren<Text> ();
	}





	void SetText(params object[] _Msg){
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();

		for (int i = 0; i < _Msg.Length; ++i) {
			sb.AppendFormat (" {0} , ", _Msg [i]);
		}

		// Each new entry goes above the older ones, so the newest line is always at the top.
		string txt = sb.ToString() + "\n" + (text.text);

		text.text = txt;

	}

	public void OnSign(){


		GPGSManager.instance.Sign ((_Success) => {

			SetText ("sign", _Success, Social.localUser.userName);

		});


	}

	/// <summary>
	/// 구글ID 로그아웃
	/// </summary>
	public void OnSignOut(){



		GPGSManager.instance.SignOut ();

	}


	/// <summary>
	/// 빌링 초기화
	/// </summary>
	public void OnInitBilling(){


		BillingManager.instance.InitBilling ();

	}

	/// <summary>
	/// 리더보드 보여주기
	/// </summary>
	public void OnShowLeaderboard(){



		GPGSManager.instance.ShowLeaderboard (); 
	}






	public void OnBuyRemoveAds(){
	}

	public void OnBuyIce1000(){
	}


	public void OnInitReward(){
	}



	public void OnRewardAds(){
	}


	public void OnInitFull(){
	} 

	public void OnFullAds()
	{
	}


	public void OnFullAds2()
	{
	}


	public void OnInitBanner()
	{
	}

	public void OnBannerAds()
	{
	}

	public void OnInitAnonymityFirebase()
	{
	}

	public void OnInitGoogleFirebase()
	{
	}

	public void OnFirebaseEvent()
	{
	}

}
