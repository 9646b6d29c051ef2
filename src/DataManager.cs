/*
 * Keeps the game's saved state, held in the static GameData fields, in step with PlayerPrefs on
 * the device and with cloud saves through GPGSManager. Init loads every LocalDataType from
 * PlayerPrefs and starts a coroutine that pushes all types to the cloud on a fixed interval.
 * Pausing or quitting writes every type back to PlayerPrefs and submits the best score to a
 * leaderboard. Leaving the app also schedules a series of local reminder notifications, and
 * returning to it cancels them. Each data type uses one key built from its enum name, so Load and
 * Save must use the same prefix to find each other's entries.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.SavedGame;
using Assets.SimpleAndroidNotifications;
using Newtonsoft.Json;

/// <summary>
/// Data manager.
/// </summary>
public class DataManager : MonoSingleton<DataManager>
{
    /// <summary>
    /// The call back auth.
    /// </summary>
    private static Action<bool> m_CallBackAuth;

    /// <summary>
    /// Raises the application pause event.
    /// </summary>
    /// <param name="pause">If set to <c>true</c> pause.</param>
    private void OnApplicationPause(bool pause)
    {
        // On pause the reminders are scheduled. On resume the ones already scheduled are
        // cancelled, so a returning player does not get reminders meant for an absent one.
        if (pause)
        {
            this.Push();
        }
        else
        {
            NotificationManager.CancelAll();
        }

        // Both branches save locally and submit the score, so a pause followed by the OS killing
        // the app still leaves current data in PlayerPrefs.
        this.Save();
        this.SaveBestScore();
    }

    /// <summary>
    /// Raises the application quit call back event.
    /// </summary>
    protected override void OnApplicationQuitCB()
    {
        // Local data is written before notifications are scheduled, so an exception while
        // scheduling cannot stop the save.
        this.Save();
        this.SaveBestScore();
        this.Push();
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    public override void Init()
    {
        // 푸시 캔슬
        NotificationManager.CancelAll();

        // Load
        GameData.inGameInfo = this.Load<GameData.InGameInfo>(LocalDataType.LDT_Ingame);
        // Each manager's Clear is called just after its GameData field is assigned from storage.
        MonoSingleton<GameManager>.instance.Clear();

        GameData.customizeInfo = this.Load<GameData.CustomizeInfo>(LocalDataType.LDT_Customize);
        MonoSingleton<CustomizeManager>.instance.Clear();

        GameData.optionInfo = this.Load<GameData.OptionInfo>(LocalDataType.LDT_Option);
        GameData.walletInfo = this.Load<GameData.WalletInfo>(LocalDataType.LDT_Wallet);
        GameData.bonusInfo = this.Load<GameData.BonusInfo>(LocalDataType.LDT_Bonus);
        GameData.missionInfo = this.Load<GameData.MissionInfo>(LocalDataType.LDT_Mission);
        MonoSingleton<MissionManager>.instance.Clear();

        GameData.challengeInfo = this.Load<GameData.ChallengeInfo>(LocalDataType.LDT_Challenge);
        MonoSingleton<ChallengeManager>.instance.Clear();

        // The cloud coroutine runs its first save at once, before its first yield, and then
        // repeats every GameConst.saveCloudIntervalSec seconds for as long as this object is
        // active.
        this.StartCoroutine(this.SaveCoroutine());
        this.StartCoroutine(this.SaveCloudCoroutie());
    }

    /// <summary>
    /// Saves the coroutine.
    /// </summary>
    /// <returns>The coroutine.</returns>
    private IEnumerator SaveCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(3f);
        }
    }

    /// <summary>
    /// Saves the cloud coroutie.
    /// </summary>
    /// <returns>The cloud coroutie.</returns>
    private IEnumerator SaveCloudCoroutie()
    {
        while (true)
        {
            Debug.Log(GameUtils_Common.GetLog("save cloud"));
            // If the player is not signed in, SaveCloud returns without doing anything, and the
            // loop tries again on the next interval.
            this.SaveCloud();

            yield return new WaitForSeconds(GameConst.saveCloudIntervalSec);
        }
    }

    /// <summary>
    /// Load the specified _Type.
    /// </summary>
    /// <param name="_Type">Type.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T Load<T>(LocalDataType _Type) where T : new()
    {
        // The key is GameConst.dataKey followed by the enum name, for example dataKey +
        // "LDT_Wallet". Save(LocalDataType) builds the same key, which is what pairs the two
        // methods.
        string key = GameConst.dataKey + _Type.ToString();

        if (PlayerPrefs.HasKey(key) == false)
        {
            // A type that has never been saved comes back as a freshly constructed T with default
            // values instead of null. This is why the new() constraint is required.
            return new T();
        }

        string localData = PlayerPrefs.GetString(key);
        T data = JsonConvert.DeserializeObject<T>(localData);
        return data;
    }

    /// <summary>
    /// Save all.
    /// </summary>
    public void Save()
    {
        // Enum.GetValues walks every declared LocalDataType. Adding an enum member therefore saves
        // it automatically, but Save(LocalDataType) also needs a matching case.
        System.Array localDataTypes = Enum.GetValues(typeof(LocalDataType));
        for (int i = 0; i < localDataTypes.Length; ++i)
        {
            this.Save((LocalDataType)localDataTypes.GetValue(i));
        }
    }

    /// <summary>
    /// Save the specified _Type.
    /// </summary>
    /// <param name="_Type">Type.</param>
    public void Save(LocalDataType _Type)
    {
        string key = GameConst.dataKey + _Type.ToString();
        string value = string.Empty;

        // A type with no case here leaves value as string.Empty, and that empty string is still
        // written under its key.
        switch (_Type)
        {
            case LocalDataType.LDT_Ingame:
                value = JsonConvert.SerializeObject(GameData.inGameInfo);
                break;

            case LocalDataType.LDT_Customize:
                value = JsonConvert.SerializeObject(GameData.customizeInfo);
                break;

            case LocalDataType.LDT_Option:
                value = JsonConvert.SerializeObject(GameData.optionInfo);
                break;

            case LocalDataType.LDT_Wallet:
                value = JsonConvert.SerializeObject(GameData.walletInfo);
                break;

            case LocalDataType.LDT_Bonus:
                value = JsonConvert.SerializeObject(GameData.bonusInfo);
                break;

            case LocalDataType.LDT_Mission:
                value = JsonConvert.SerializeObject(GameData.missionInfo);
                break;

            case LocalDataType.LDT_Challenge:
                value = JsonConvert.SerializeObject(GameData.challengeInfo);
                break;
        }

        PlayerPrefs.SetString(key, value);
    }

    /// <summary>
    /// Saves the cloud.
    /// </summary>
    public void SaveCloud()
    {
        Debug.Log(GameUtils_Common.GetLog("클라우드저장 시도 로그인 되어있나?", Social.localUser.authenticated));
        // Cloud saves require an authenticated Social.localUser. Without one, no request is made
        // and the local copies remain the only saved data.
        if (Social.localUser.authenticated == false)
        {
            return;
        }

        this.SaveCloud<GameData.InGameInfo>(GameData.inGameInfo, LocalDataType.LDT_Ingame);
        this.SaveCloud<GameData.CustomizeInfo>(GameData.customizeInfo, LocalDataType.LDT_Customize);
        this.SaveCloud<GameData.OptionInfo>(GameData.optionInfo, LocalDataType.LDT_Option);
        this.SaveCloud<GameData.WalletInfo>(GameData.walletInfo, LocalDataType.LDT_Wallet);
        this.SaveCloud<GameData.BonusInfo>(GameData.bonusInfo, LocalDataType.LDT_Bonus);
        this.SaveCloud<GameData.MissionInfo>(GameData.missionInfo, LocalDataType.LDT_Mission);
        this.SaveCloud<GameData.ChallengeInfo>(GameData.challengeInfo, LocalDataType.LDT_Challenge);
    }

    /// <summary>
    /// Saves the cloud.
    /// </summary>
    /// <param name="_Data">Data.</param>
    /// <param name="_Type">Type.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    private void SaveCloud<T>(T _Data, LocalDataType _Type) where T : class
    {
        // The cloud slot name is GameConst.cloudKey followed by the enum name. The result arrives
        // only in the callback, and it is logged for either outcome with nothing retried, so a
        // failed type waits for the next periodic SaveCloud.
        MonoSingleton<GPGSManager>.instance.SaveToCloud<T>(GameConst.cloudKey + _Type, _Data, (SavedGameRequestStatus _SavedGameRequestStatus) =>
        {
            if (_SavedGameRequestStatus == SavedGameRequestStatus.Success)
            {
                Debug.Log(GameUtils_Common.GetLog("save success ", _Type));
            }
            else
            {
                Debug.Log(GameUtils_Common.GetLog("save failed ", _Type));
            }
        });
    }

    /// <summary>
    /// Loads the cloud.
    /// </summary>
    public void LoadCloud()
    {
        this.LoadCloud<GameData.InGameInfo>(LocalDataType.LDT_Ingame);
        this.LoadCloud<GameData.CustomizeInfo>(LocalDataType.LDT_Customize);
        this.LoadCloud<GameData.OptionInfo>(LocalDataType.LDT_Option);
        this.LoadCloud<GameData.WalletInfo>(LocalDataType.LDT_Wallet);
        this.LoadCloud<GameData.BonusInfo>(LocalDataType.LDT_Bonus);
        this.LoadCloud<GameData.MissionInfo>(LocalDataType.LDT_Mission);
        this.LoadCloud<GameData.ChallengeInfo>(LocalDataType.LDT_Challenge);

        // Only wallet, challenge and customize-ball listeners are notified after the loads are
        // requested. No notification is sent for the other loaded types.
        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateWalletInfo);
        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateChallengeInfo);
        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateCustomizeBallInfo);
    }

    /// <summary>
    /// Loads the cloud.
    /// </summary>
    /// <param name="_Type">Type.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    private void LoadCloud<T>(LocalDataType _Type) where T : class
    {
        // LoadCloud<T> uses the same slot name as SaveCloud<T>, cloudKey + _Type. When the load
        // fails, the callback changes nothing, so the current GameData field stays in place.
        MonoSingleton<GPGSManager>.instance.LoadToCloud<T>(GameConst.cloudKey + _Type, (T _LoadedData, SavedGameRequestStatus _SavedGameRequestStatus) =>
        {
            if (_SavedGameRequestStatus == SavedGameRequestStatus.Success)
            {
                Debug.Log(GameUtils_Common.GetLog("load success ", _Type));
                // The switch chooses the GameData field to replace from _Type, so T must be the
                // class that matches that type. If it does not, the as cast stores null.
                switch (_Type)
                {
                    case LocalDataType.LDT_Ingame:
                        GameData.inGameInfo = _LoadedData as GameData.InGameInfo;
                        break;

                    case LocalDataType.LDT_Customize:
                        GameData.customizeInfo = _LoadedData as GameData.CustomizeInfo;
                        break;

                    case LocalDataType.LDT_Option:
                        GameData.optionInfo = _LoadedData as GameData.OptionInfo;
                        break;

                    case LocalDataType.LDT_Wallet:
                        GameData.walletInfo = _LoadedData as GameData.WalletInfo;
                        break;

                    case LocalDataType.LDT_Bonus:
                        GameData.bonusInfo = _LoadedData as GameData.BonusInfo;
                        break;

                    case LocalDataType.LDT_Mission:
                        GameData.missionInfo = _LoadedData as GameData.MissionInfo;
                        break;

                    case LocalDataType.LDT_Challenge:
                        GameData.challengeInfo = _LoadedData as GameData.ChallengeInfo;
                        break;
                }
            }
        });
    }

    /// <summary>
    /// Loads the cloud option info.
    /// </summary>
    /// <param name="_CB">C.</param>
    public void LoadCloudOptionInfo(Action<GameData.OptionInfo> _CB)
    {
        // This reads only the option slot and hands it to _CB without touching
        // GameData.optionInfo. _CB is invoked only on success, so on failure the caller gets no
        // call at all.
        MonoSingleton<GPGSManager>.instance.LoadToCloud<GameData.OptionInfo>(GameConst.cloudKey + LocalDataType.LDT_Option, (GameData.OptionInfo _LoadedData, SavedGameRequestStatus _SavedGameRequestStatus) =>
        {
            if (_SavedGameRequestStatus == SavedGameRequestStatus.Success)
            {
                _CB(_LoadedData);
            }
        });
    }

    /// <summary>
    /// Saves the best score.
    /// </summary>
    private void SaveBestScore()
    {
        // The log records whether the GPGSManager instance and GameData.inGameInfo are null. The
        // next line dereferences both.
        Debug.Log(GameUtils_Common.GetLog(MonoSingleton<GPGSManager>.instance == null, GameData.inGameInfo == null));

        // This submits the locally stored bestScore on each pause, resume and quit. Only a
        // successful submission is logged.
        MonoSingleton<GPGSManager>.instance.SetLeaderboardScore(GameData.inGameInfo.bestScore, "YOUR_LEADERBOARD_ID", (bool _Success) =>
        {
            if (_Success)
            {
                Debug.Log(GameUtils_Common.GetLog("best score record success"));
            }
        });
    }

    /// <summary>
    /// Push this instance.
    /// </summary>
    private void Push()
    {
        // Eight reminders are scheduled, each delayed by its GameConst push day count, converted
        // with TimeSpan.FromDays, and each with its own text from the string table. All of them
        // stay pending until NotificationManager.CancelAll runs in Init or on resume.
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(GameConst.push1Day), "MamaBear", MamaString.Get(STUIndex.UI_Main_Push, 48), new Color(0, 0.6f, 1), NotificationIcon.Message);
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(GameConst.push2Day), "MamaBear", MamaString.Get(STUIndex.UI_Main_Push, 72), new Color(0, 0.6f, 1), NotificationIcon.Message);
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(GameConst.push3Day), "MamaBear", MamaString.Get(STUIndex.UI_Main_Push, 96), new Color(0, 0.6f, 1), NotificationIcon.Message);
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(GameConst.push4Day), "MamaBear", MamaString.Get(STUIndex.UI_Main_Push, 120), new Color(0, 0.6f, 1), NotificationIcon.Message);
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(GameConst.push5Day), "MamaBear", MamaString.Get(STUIndex.UI_Main_Push, 144), new Color(0, 0.6f, 1), NotificationIcon.Message);
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(GameConst.push6Day), "MamaBear", MamaString.Get(STUIndex.UI_Main_Push, 168), new Color(0, 0.6f, 1), NotificationIcon.Message);
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(GameConst.push7Day), "MamaBear", MamaString.Get(STUIndex.UI_Main_Push, 192), new Color(0, 0.6f, 1), NotificationIcon.Message);
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(GameConst.push8Day), "MamaBear", MamaString.Get(STUIndex.UI_Main_Push, 216), new Color(0, 0.6f, 1), NotificationIcon.Message);
    }
}
