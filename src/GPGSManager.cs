/*
 * Signs the player into Google Play Games when the singleton initializes and passes the ID token
 * to FirebaseManager. It then either reloads cloud data, when the cloud copy's device ID differs
 * from this device, or saves to the cloud on first run. Saving and loading follow one chain: a
 * public call checks sign-in, opens the named snapshot with longest-playtime conflict resolution,
 * and passes private callbacks that convert between JSON strings and bytes. Each step reports back
 * through the caller's callback with a SavedGameRequestStatus, using AuthenticationError when no
 * one is signed in. Leaderboard calls make the same sign-in check and fall back to a null or false
 * result.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using Newtonsoft.Json;
using Firebase.Auth;
using System.Text;

[System.Serializable]
public class CloudTestClass
{
    public int testInt = 0;
    public string testString;
    /// <summary>
    /// Initialized so that a fresh instance serializes an empty array rather than null.
    /// </summary>
    public System.Collections.Generic.List<CloudInnerTestClass> innerClass = new System.Collections.Generic.List<CloudInnerTestClass>();
}
[System.Serializable]
public class CloudInnerTestClass
{
    public string testString2;
    public long testLong = 0L;
    public bool testBool = false;
}
public class GPGSManager : MonoSingleton<GPGSManager>
{
    static Action<GameData.OptionInfo> vs;
    public override void Init()
    {
        // RequestIdToken lets GetIdToken below return a token for Firebase, and EnableSavedGames
        // enables the SavedGame client used by SaveToCloud and LoadToCloud.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .RequestIdToken()
            .EnableSavedGames()
            .Build();

        // The configuration must be set before Activate, which makes PlayGamesPlatform the
        // Social.Active implementation that every later cast depends on.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        print(GameUtils_Common.GetLog("1"));
        PlayGamesPlatform.Activate();
        print(GameUtils_Common.GetLog("2"));

        Sign(() =>
        {
            print(GameUtils_Common.GetLog("구글 로그인 완료"));
            var id = ((PlayGamesLocalUser)Social.localUser).GetIdToken();

            FirebaseManager.instance.Connect(id, null);
            print(GameUtils_Common.GetLog("환영합니다!!", Social.localUser.userName));

            GameData.optionInfo.googleID = GetUserID();

            //로그인때마다 기기가 변경됐나 체크 
            if (!string.IsNullOrEmpty(GameData.optionInfo.deviceID))//최초실행때는 비교 하지 않는다.
            {
                // An empty local deviceID marks a first run; otherwise the cloud option info is
                // fetched and its deviceID is compared with this device's identifier.
                DataManager.instance.LoadCloudOptionInfo((_Option) =>
                {

                    // A mismatch means the cloud copy came from another device, so the local ID
                    // takes this device's value and the rest of the cloud data is reloaded; a
                    // match does nothing.
                    if (_Option.deviceID != SystemInfo.deviceUniqueIdentifier)
                    {

                        UnityEngine.Debug.Log(GameUtils_Common.GetLog("새로운 디바이스"));

                        //디바이스 아이디 갱신
                        GameData.optionInfo.deviceID = SystemInfo.deviceUniqueIdentifier;


                        DataManager.instance.LoadCloud();///로드는 옵션정보만 건들지 않고 로드한다.

                    }

                });
            }
            else//기기 아이디가 없다면, 즉 초기화라면
            {
                // With no stored device ID the comparison is skipped: this device's ID is recorded
                // and the current data is written to the cloud.
                GameData.optionInfo.deviceID = SystemInfo.deviceUniqueIdentifier;
                DataManager.instance.SaveCloud();
            }
        });
    }

    /// <summary>
    /// Calls back only on success, so a failed sign-in never invokes _CB.
    /// </summary>
    public void Sign(Action _CB)
    {
        Sign((_Success) =>
        {
            if (_Success)
                _CB.Invoke();
        });
    }

    /// <summary>
    /// Authenticate runs only when no one is signed in, so repeated calls reuse the session and get
    /// true at once.
    /// </summary>
    public void Sign(Action<bool> _CB)
    {
        print(GameUtils_Common.GetLog("222"));
        if (IsSigned() == false)
        {
            print(GameUtils_Common.GetLog("22222"));
            Social.localUser.Authenticate(_CB);
            print(GameUtils_Common.GetLog("3333"));
        }
        else
        {
            _CB.Invoke(true);
        }
    }

    public bool IsSigned()
    {
        return Social.localUser.authenticated;
    }


    public string GetUserID()
    {
        return (Social.Active as PlayGamesPlatform).GetUserId();
    }
    public void SignOut()
    {

        print(GameUtils_Common.GetLog("로그아웃 시도"));
        // SignOut is called only when the platform reports an authenticated user.
        bool access = (Social.Active as PlayGamesPlatform).IsAuthenticated();
        print(GameUtils_Common.GetLog("로그아웃 시도 가능?", access));
        if (access)
        {

            (Social.Active as PlayGamesPlatform).SignOut();
        }
    }

    #region Save/Load
    /// <summary>
    /// t is serialized to JSON before the snapshot opens, so the string captured in the callback
    /// holds t's state at call time.
    /// </summary>
    public void SaveToCloud<T>(string _SaveFileName, T t, Action<SavedGameRequestStatus> _CB) where T : class
    {
        if (IsSigned())
        {
            string data = JsonConvert.SerializeObject(t);

            (Social.Active as PlayGamesPlatform).SavedGame.OpenWithAutomaticConflictResolution(_SaveFileName, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, (_Status, _MetaData) => {
                OpenFileToSave(_Status, _MetaData, data, _CB);
            });
        }
        else
        {
            _CB.Invoke(SavedGameRequestStatus.AuthenticationError);
        }

    }

    /// <summary>
    /// Bytes are committed only after a successful open; the metadata update is built empty, so no
    /// description or playtime change is sent with the data.
    /// </summary>
    void OpenFileToSave(SavedGameRequestStatus _Status, ISavedGameMetadata _MetaData, string _Data, Action<SavedGameRequestStatus> _CB)
    {
        if (_Status == SavedGameRequestStatus.Success)
        {
            byte[] saveData = GameUtils_Common.ToBytes(_Data);


            SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
            SavedGameMetadataUpdate untiySave = builder.Build();

            (Social.Active as PlayGamesPlatform).SavedGame.CommitUpdate(_MetaData, untiySave, saveData, (_Status2, _MetaData2) =>
            {
                OnGameSave(_Status2, _MetaData2, _CB);
            });
        }
        else
        {
            _CB.Invoke(_Status);
        }

    }

    /// <summary>
    /// Logs the commit status and forwards it unchanged to the original caller.
    /// </summary>
    void OnGameSave(SavedGameRequestStatus _Status, ISavedGameMetadata _MetaData, Action<SavedGameRequestStatus> _CB)
    {
        print(GameUtils_Common.GetLog("세이브 결과", _Status));
        _CB.Invoke(_Status);
    }
    #endregion

    #region Load
    /// <summary>
    /// T is inferred from the callback, and the same file name used in SaveToCloud must be passed
    /// to read that data back.
    /// </summary>
    public void LoadToCloud<T>(string _SaveFileName, Action<T, SavedGameRequestStatus> _CB) where T : class
    {
        print(GameUtils_Common.GetLog("로드 시도"));
        if (IsSigned())
        {

            (Social.Active as PlayGamesPlatform).SavedGame.OpenWithAutomaticConflictResolution(_SaveFileName, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, (_Status, _MetaData) =>
            {
                OpenFileToLoad(_Status, _MetaData, _CB);
            });
        }
        else
        {
            _CB.Invoke(null, SavedGameRequestStatus.AuthenticationError);
        }

    }

    /// <summary>
    /// Raw bytes are read only after a successful open; any other status reaches the caller with a
    /// null object.
    /// </summary>
    void OpenFileToLoad<T>(SavedGameRequestStatus _Status, ISavedGameMetadata _MetaData, Action<T, SavedGameRequestStatus> _CB) where T : class
    {
        print(GameUtils_Common.GetLog("로드 시도(OpenFileToLoad)", _Status));
        if (_Status == SavedGameRequestStatus.Success)
        {
            (Social.Active as PlayGamesPlatform).SavedGame.ReadBinaryData(_MetaData, (_Status2, _Bytes) =>
            {
                GameLoad(_Status2, _Bytes, _CB);
            });
        }
        else
        {
            _CB.Invoke(null, _Status);
        }
    }

    /// <summary>
    /// Decodes the bytes back into the JSON string and deserializes it as T; a failed read yields
    /// null, so callers must check the status before using the object.
    /// </summary>
    void GameLoad<T>(SavedGameRequestStatus _Status, byte[] _Bytes, Action<T, SavedGameRequestStatus> _CB) where T : class
    {
        print(GameUtils_Common.GetLog("로드 시도(GameLoad)", _Status));
        if (_Status == SavedGameRequestStatus.Success)
        {
            string data = GameUtils_Common.ToString(_Bytes);
            T t = JsonConvert.DeserializeObject<T>(data);
            _CB.Invoke(t, _Status);
        }
        else
        {
            _CB.Invoke(null, _Status);
        }
    }
    #endregion

    #region Leaderboard
    public void ShowLeaderboard()
    {
        ShowLeaderboard(null);
    }

    /// <summary>
    /// Passing null as the leaderboard ID opens the list of all leaderboards. When the user isn't
    /// signed in, NotAuthorized is reported only if a callback was given.
    /// </summary>
    public void ShowLeaderboard(Action<UIStatus> _CB)
    {
        print("리더보드 시도");
        if (IsSigned())
        {
            print("리더보드 시도 싸인 넘김");
            (Social.Active as PlayGamesPlatform).ShowLeaderboardUI(null, _CB);
            print("리더보드 시도 싸인 리더보드 성공");
        }
        else
        {
            if (_CB != null)
                _CB.Invoke(UIStatus.NotAuthorized);
        }
    }

    /// <summary>
    /// _CB receives null instead of scores when the user isn't signed in.
    /// </summary>
    public void LordLeaderboardScores(string _ID, Action<IScore[]> _CB)
    {
        if (IsSigned())
        {
            (Social.Active as PlayGamesPlatform).LoadScores(_ID, _CB);
        }
        else
        {
            _CB.Invoke(null);
        }
    }

    /// <summary>
    /// Reports _Score to the board _ID; _CB gets false without a request when the user isn't signed
    /// in.
    /// </summary>
    public void SetLeaderboardScore(long _Score, string _ID, Action<bool> _CB)
    {
        if (IsSigned())
        {
            (Social.Active as PlayGamesPlatform).ReportScore(_Score, _ID, _CB);
        }
        else
        {
            _CB.Invoke(false);
        }
    }
    #endregion



    /// <summary>
    /// 올바르게 보이는데 잘 안보이는 경우 디버그 함수
    /// </summary>
    public void Debug(params object[] _Logs)
    {
        // Joins every argument with a trailing separator, then prints the text in pieces of at
        // most 10000 characters; for example, 25000 characters print as 10000, 10000 and 5000,
        // followed by the end marker.
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < _Logs.Length; i++)
        {

            sb.Append(_Logs[i] + " , ");

        }
        string str = sb.ToString();

        int size = 10000;
        if (str.Length > size)
        {
            var s = str;
            while (s.Length > 0)
            {
                // A remainder of exactly 10000 characters takes the else branch, which leaves an
                // empty string and ends the loop.
                if (s.Length < size)
                {
                    print(s);
                    s = string.Empty;
                }
                else
                {
                    print(s.Substring(0, size));
                    s = s.Substring(size);
                }
            }

            print("끝~");


        }
        else
        {
            print(str);
        }





    }

    /// <summary>
    /// BinaryFormatter throws if source's runtime type isn't marked Serializable; the using block
    /// disposes the stream after ToArray has copied its bytes.
    /// </summary>
    public byte[] ToByteArray(System.Object source)
    {

        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        var binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

        using (stream)
        {
            binaryFormatter.Serialize(stream, source);
            return stream.ToArray();
        }
    }
}
