// Stand-in for the Google Play Games plugin. Plain, headless: sign-in succeeds as the local player (named after
// the OS user), unless PLAYGAMES_SIGNIN is "cancel" (the player closes the sign-in); saved games (the "cloud")
// are kept by name in a JSON file, PLAYGAMES_FILE or else PlayGames.json in the working folder, read at the first
// use after a launch and written on each commit, so two folders that name one file are two devices on one
// account. Leaderboards keep each player's best score for the life of the process. Callbacks run synchronously.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames.BasicApi
{
    public enum UIStatus { Valid, NotAuthorized }
    public enum DataSource { ReadCacheOrNetwork }

    public class PlayGamesClientConfiguration
    {
        public bool requestIdToken, savedGames;

        public class Builder
        {
            readonly PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();
            public Builder RequestIdToken() { config.requestIdToken = true; return this; }
            public Builder EnableSavedGames() { config.savedGames = true; return this; }
            public PlayGamesClientConfiguration Build() => config;
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success, AuthenticationError }
    public enum ConflictResolutionStrategy { UseLongestPlaytime }

    public interface ISavedGameMetadata { string Filename { get; } }

    public class SavedGameMetadataUpdate
    {
        public class Builder { public SavedGameMetadataUpdate Build() => new SavedGameMetadataUpdate(); }
    }

    public class SavedGameClient
    {
        class Metadata : ISavedGameMetadata { public string Filename { get; set; } }

        public static string FilePath = Environment.GetEnvironmentVariable("PLAYGAMES_FILE") ?? "PlayGames.json";
        internal static Dictionary<string, byte[]> files;
        static Dictionary<string, byte[]> Files => files ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, byte[]>>(File.ReadAllText(FilePath)) : new Dictionary<string, byte[]>();
        readonly PlayGamesLocalUser user;
        internal SavedGameClient(PlayGamesLocalUser user) { this.user = user; }

        SavedGameRequestStatus Status => user.authenticated ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError;

        // Opening a name never written makes an empty save of that name, as a new snapshot would be.
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (Status == SavedGameRequestStatus.Success && !Files.ContainsKey(filename)) Files[filename] = new byte[0];
            Debug.Log($"[PlayGames] open save \"{filename}\": {Status}");
            callback(Status, new Metadata { Filename = filename });
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (Status == SavedGameRequestStatus.Success)
            {
                Files[metadata.Filename] = (byte[])data.Clone();
                File.WriteAllText(FilePath, JsonSerializer.Serialize(files));
            }
            Debug.Log($"[PlayGames] commit save \"{metadata.Filename}\" ({data.Length} bytes): {Status}");
            callback(Status, metadata);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback)
        {
            var data = Status == SavedGameRequestStatus.Success ? (byte[])Files[metadata.Filename].Clone() : null;
            Debug.Log($"[PlayGames] read save \"{metadata.Filename}\" ({data?.Length} bytes): {Status}");
            callback(Status, data);
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        internal PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();
        public string userName => authenticated ? Environment.UserName : "";
        public string id => authenticated ? "player-" + Environment.UserName : null;
        public bool authenticated { get; internal set; }

        public static bool Cancel = Environment.GetEnvironmentVariable("PLAYGAMES_SIGNIN") == "cancel";

        public void Authenticate(Action<bool> callback)
        {
            if (Cancel)
            {
                Debug.Log("[PlayGames] sign-in cancelled");
                callback(false);
                return;
            }
            authenticated = true;
            Debug.Log($"[PlayGames] signed in as {userName} ({id})");
            callback(true);
        }

        // The stand-in's id token is "<player id>|<player name>" (Firebase's stand-in reads it back); only given
        // when the configuration asked for it.
        public string GetIdToken() => authenticated && config.requestIdToken ? id + "|" + userName : null;
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        class Score : IScore { public string userID { get; set; } public long value { get; set; } public int rank { get; set; } }

        // Leaderboard id -> player id -> best score.
        static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();

        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; }
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        public ILocalUser localUser => user;
        public SavedGameClient SavedGame { get; }

        PlayGamesPlatform() { SavedGame = new SavedGameClient(user); }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance ??= new PlayGamesPlatform();
            Instance.user.config = configuration;
        }

        /// <summary>The host's: a new launch is a new process, where no platform is active or signed in and the saved
        /// games are read from the file again.</summary>
        public static void Relaunch()
        {
            Instance = null;
            SavedGameClient.files = null;
            Social.Reset();
        }

        public static PlayGamesPlatform Activate()
        {
            Instance ??= new PlayGamesPlatform();
            Social.Active = Instance;
            Debug.Log("[PlayGames] activated as Social.Active");
            return Instance;
        }

        public bool IsAuthenticated() => user.authenticated;
        public string GetUserId() => user.id;
        public void SignOut() { Debug.Log($"[PlayGames] {user.userName} signed out"); user.authenticated = false; }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                if (!boards.TryGetValue(board, out var scores)) boards[board] = scores = new Dictionary<string, long>();
                scores[user.id] = scores.TryGetValue(user.id, out var best) ? Math.Max(best, score) : score;
            }
            Debug.Log($"[PlayGames] report {score} to {board}: {user.authenticated}");
            callback(user.authenticated);
        }

        // Highest first, rank from 1.
        public void LoadScores(string board, Action<IScore[]> callback) =>
            callback(boards.TryGetValue(board, out var scores)
                ? scores.OrderByDescending(s => s.Value).Select((s, i) => (IScore)new Score { userID = s.Key, value = s.Value, rank = i + 1 }).ToArray()
                : new IScore[0]);

        // Shows one board, or every board for a null id, as a log of its ranking.
        public void ShowLeaderboardUI(string board, Action<UIStatus> callback)
        {
            var status = user.authenticated ? UIStatus.Valid : UIStatus.NotAuthorized;
            if (status == UIStatus.Valid)
                foreach (var b in boards.Keys.Where(k => board == null || k == board).ToList())
                    LoadScores(b, scores => Debug.Log($"[PlayGames] leaderboard {b}: " + string.Join(", ", scores.Select(s => $"{s.rank}. {s.userID} {s.value}"))));
            Debug.Log($"[PlayGames] leaderboard UI: {status}");
            callback?.Invoke(status);
        }
    }
}
