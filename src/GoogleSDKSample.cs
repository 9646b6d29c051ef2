/*
 * A test MonoBehaviour for the platform services. Its public methods call GPGSManager for sign-in,
 * leaderboards and cloud save and load, call BillingManager for purchases, and send Android local
 * notifications. Each one writes its results into the three Text fields, mostly from the service
 * callbacks.
 */
using Assets.SimpleAndroidNotifications;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using NotificationManager = Assets.SimpleAndroidNotifications.NotificationManager;

/// <summary>
/// 구글 SDK 관련 샘플
/// </summary>
public class GoogleSDKSample : MonoBehaviour
{
    /// <summary>
    /// OnSave and OnLoad use the same key, so a load reads back what the last save wrote.
    /// </summary>
    private string cloudKey = "cloudKey";

    // 텍스트 보여줌여 삽니다.
    public Text text0;
    public Text text1;
    public Text text2;

    public string inappProductID;

    #region 게임 서비스 테스트

    /// <summary>
    /// 로그인을 시도할 때 호출하는 함수입니다. 결과는 콜백으로 받습니다.
    /// </summary>
    public void OnSign()
    {
        // The callback reports success; on success it shows the signed-in user's name and ID.
        MonoSingleton<GPGSManager>.instance.Sign((_Success) =>
        {
            if (_Success)
            {
                text0.text = "성공 - " + Social.localUser.userName;
                text1.text = "내 아이디 : " + MonoSingleton<GPGSManager>.instance.GetUserID();
            }
            else
            {
                text0.text = "실패";
            }
        });
    }

    public void OnSignTest()
    {
        text0.text = "Sign Out";
        // Signs out first, so the following Sign call always goes through a fresh sign-in.
        MonoSingleton<GPGSManager>.instance.SignOut();
        text1.text = "Sign Out 잘됨 이제 사인 시도";

        MonoSingleton<GPGSManager>.instance.Sign((_Success) =>
        {
            if (_Success)
            {
                text0.text = "성공 - " + Social.localUser.userName;
                text1.text = "내 아이디 : " + MonoSingleton<GPGSManager>.instance.GetUserID();
            }
            else
            {
                text0.text = "실패";
            }
        });
    }

    /// <summary>
    /// 구글 플레이로 로그아웃
    /// </summary>
    public void OnSignOut()
    {
        MonoSingleton<GPGSManager>.instance.SignOut();
        text0.text = "Sign Out";
    }

    /// <summary>
    /// 리더 보드 보기
    /// </summary>
    public void OnShowLeaderboard()
    {
        MonoSingleton<GPGSManager>.instance.ShowLeaderboard();
    }

    public void OnSetLeaderboardScore()
    {
        // Finds the signed-in user's entry in the loaded scores and shows its value and rank. It
        // then submits that score plus one, or 1 if the user has no entry.
        MonoSingleton<GPGSManager>.instance.LordLeaderboardScores("YOUR_LEADERBOARD_ID", (_Scores) =>
        {
            long score = 0;

            for (int i = 0; i < _Scores.Length; i++)
            {
                if (_Scores[i].userID == MonoSingleton<GPGSManager>.instance.GetUserID())
                {
                    score = _Scores[i].value;

                    text0.text = "내 점수 : " + score;
                    text1.text = "내 랭킹 : " + _Scores[i].rank;
                }
            }

            MonoSingleton<GPGSManager>.instance.SetLeaderboardScore(score + 1, "YOUR_LEADERBOARD_ID", (_Success) =>
            {
                text2.text = "성공 여부 : " + _Success;
            });
        });
    }

    /// <summary>
    /// 클라우드에 텍스트 저장하기(저장될 최대 데이터는 3MB)
    /// </summary>
    public void OnSave()
    {
        float startSec = Time.realtimeSinceStartup;

        CloudTestClass testClass = new CloudTestClass
        {
            testInt = 1,
            testString = "123",
            innerClass = new List<CloudInnerTestClass>()
        };

        // Ten thousand inner entries make a large payload, so the callback's timing and size
        // readout shows how a big save performs.
        for (int i = 0; i < 10000; i++)
        {
            testClass.innerClass.Add(new CloudInnerTestClass
            {
                testString2 = "이것은 이너 클래스 : " + i,
                testBool = true,
                testLong = 77777777,
            });
        }

        MonoSingleton<GPGSManager>.instance.SaveToCloud<CloudTestClass>(cloudKey, testClass, (_Status) =>
        {
            if (_Status == SavedGameRequestStatus.Success)
            {
                text0.text = "저장 성공";
                text1.text = Time.realtimeSinceStartup - startSec + "초 걸림";
                byte[] byteArray = MonoSingleton<GPGSManager>.instance.ToByteArray(testClass);
                // The serialized size is shown in bytes and in whole kilobytes ("##,0" adds
                // thousands separators and shows 0 for zero): 2,500,000 bytes shows as 2,441
                // kilobytes.
                int tempSize = byteArray.Length;
                text2.text = tempSize.ToString("##,0") + " 바이트\n"
                    + (tempSize / 1024).ToString("##,0") + " 킬로바이트";
            }
            else
            {
                text0.text = "저장 실패";
                text1.text = _Status.ToString();
            }
        });
    }

    /// <summary>
    /// 클라우드에 저장된 텍스트 불러오기 테스트
    /// </summary>
    public void OnLoad()
    {
        float startSec = Time.realtimeSinceStartup;

        MonoSingleton<GPGSManager>.instance.LoadToCloud<CloudTestClass>(cloudKey, (_CloudTestClass, _Status) =>
        {
            if (_Status == SavedGameRequestStatus.Success)
            {
                text0.text = "로드 성공";
                text1.text = Time.realtimeSinceStartup - startSec + "초 걸림";

                // The loaded object is converted back to JSON and logged through
                // GPGSManager.Debug.
                string json = JsonConvert.SerializeObject(_CloudTestClass);
                MonoSingleton<GPGSManager>.instance.Debug(json);
            }
            else
            {
                text0.text = "로드 실패";
            }
        });
    }

    #endregion

    #region 빌링 테스트

    /// <summary>
    /// 빌링 초기화(구매 가능한 것 리스트 출력)
    /// </summary>
    public void OnInitBilling()
    {
        MonoSingleton<BillingManager>.instance.InitBilling();
    }

    public void OnBilling()
    {
        MonoSingleton<BillingManager>.instance.Billing(BillingManager.ProductNameType.RemoveAds, (_Success, _Message) =>
        {
            text1.text = "결제 결과 : " + _Success;
            text2.text = _Message;
        });
    }

    #endregion

    public void OnLocalPush()
    {
        // Schedules two local notifications, 5 and 10 seconds from now. The alias above makes
        // NotificationManager mean the SimpleAndroidNotifications class.
        NotificationManager.Send(TimeSpan.FromSeconds(5), "타이틀1(Send)", "무슨 아이콘", new Color(1, 0.3f, 0.15f), NotificationIcon.Bell);
        NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(10), "타이틀2(SendWithAppIcon)", "무슨 아이콘2", new Color(0, 0.6f, 1), NotificationIcon.Message);
    }
}
