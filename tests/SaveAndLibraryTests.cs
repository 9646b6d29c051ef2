// Saving (local, cloud, reminders), the SDK test screens, the library pieces no screen uses;
// then the rules of TableLoader, of GPGSManager signed out and of DataManager's local data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using GooglePlayGames.BasicApi;
using RenleRa.Json.Examples;
using UiEffect;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test here runs on the harness's own temporary save and cloud files, and anything it changes
/// beyond them (a file path, an environment variable, the culture, a sign-in flag) it puts back in
/// a finally block, so later launches see the defaults.
/// </summary>
public class SaveAndLibraryTests : GameTest
{
	/// <summary>
	/// The leaderboard id used by the sample screen's score buttons and the signed-out calls below.
	/// </summary>
	const string Board = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// The wallet display inside the game screen; its iceText shows the free ice a launch restored,
	/// e.g. "654" after the paused save below.
	/// </summary>
	static ResourceUI Wallet() => Screen<GameUI>().GetComponentInChildren<ResourceUI>();

	[Fact]
	public void PauseAndQuitSaveAndScheduleRemindersTheNextLaunchRestoresAndTheCloudGivesTheDataBack()
	{
		Launch();
		GameData.walletInfo.freeIce = 321;
		Engine.Pause(true);
		// A pause schedules eight reminders, one a day: Enumerable.Range(2, 8) yields days 2
		// through 9, so the first comes after 48 hours.
		Assert.Equal(Enumerable.Range(2, 8).Select(d => TimeSpan.FromDays(d)), NotificationManager.Pending.Select(n => n.Delay));
		Assert.StartsWith("48 hours", NotificationManager.Pending[0].Message);
		// Resuming cancels every pending reminder.
		Engine.Pause(false);
		Assert.Empty(NotificationManager.Pending);

		// Paused, then closed in the background: the next launch finds the pause's save.
		GameData.walletInfo.freeIce = 654;
		// The pause saves freeIce 654; Launch then starts over without a resume, so the wallet
		// must show the pause's value rather than the earlier 321.
		Engine.Pause(true);
		Launch();
		Assert.Equal("654", Wallet().iceText.text);
		Assert.Empty(NotificationManager.Pending);

		GameData.inGameInfo.bestScore = 77;
		// Quitting saves too and schedules the same eight reminders as a pause.
		Engine.Quit();
		Assert.Equal(8, NotificationManager.Pending.Count);
		Launch();
		Assert.Equal(77, GameData.inGameInfo.bestScore);

		// A second device on the account (its own save) signs in and saves to the cloud; this device's next
		// sign-in finds the cloud saved by another device and takes it.
		string prefs = PlayerPrefs.FilePath;
		// Device B gets its own PlayerPrefs file and DEVICE_ID, so it starts from an empty local
		// save; the finally restores both and deletes B's file even if the launch throws.
		PlayerPrefs.FilePath = prefs + ".b";
		Environment.SetEnvironmentVariable("DEVICE_ID", "B");
		try { Launch(); Run(1); Engine.Quit(); }
		finally { Environment.SetEnvironmentVariable("DEVICE_ID", null); File.Delete(PlayerPrefs.FilePath); PlayerPrefs.FilePath = prefs; }
		// Logged keeps only this thread's lines; this device's launch must log the new-device line
		// and seven load successes.
		var log = Logged(() => { Launch(); Run(1); });
		Assert.Contains(log, l => l.Contains("새로운 디바이스"));
		Assert.Equal(7, log.Count(l => l.Contains("load success")));
		// Device B never changed freeIce, so taking its cloud copy drops this device's 654 to 0.
		Assert.Equal("0", Wallet().iceText.text);
		NoErrors();
	}

	[Fact]
	public void TheMainTestScreenSignsOutAndInAndShowsTheLeaderboard()
	{
		Launch("Main");
		Tap("SignOutButton");
		Assert.False(MonoSingleton<GPGSManager>.instance.IsSigned());
		Tap("SignButton");
		// The Log text opens with the sign result and the signed-in user's name, written by the
		// sign-in callback.
		Assert.StartsWith(" sign ,  True ,  " + Social.localUser.userName + " , ", GameObject.Find("Log").GetComponent<Text>().text);
		Assert.Contains("[PlayGames] leaderboard UI: Valid", Logged(() => Tap("ShowLeaderboardButton")));
		NoErrors();
	}

	[Fact]
	public void TheGoogleSdkSampleSignsInKeepsScoresSavesALargeObjectAndAnswersBillingUnpaid()
	{
		Launch("GoogleSDKSample");
		var sample = UnityEngine.Object.FindObjectOfType<GoogleSDKSample>();
		var gpgs = MonoSingleton<GPGSManager>.instance;
		Tap("SignOutButton");
		Assert.Equal("Sign Out", sample.text0.text);
		Assert.False(gpgs.IsSigned());
		Tap("SignButton");
		Assert.Equal("성공 - " + Social.localUser.userName, sample.text0.text);
		Assert.Equal("내 아이디 : " + gpgs.GetUserID(), sample.text1.text);

		// Each tap reads my score and reports one more.
		Tap("SetLeaderboardScoreButton");
		// The second tap reads the score the first one reported, so text0 shows best - 1 while the
		// board holds best; Single throws unless this user has exactly one entry.
		Tap("SetLeaderboardScoreButton");
		long best = 0;
		gpgs.LordLeaderboardScores(Board, scores => best = scores.Single(s => s.userID == gpgs.GetUserID()).value);
		Assert.Equal("내 점수 : " + (best - 1), sample.text0.text);
		Assert.Equal("내 랭킹 : 1", sample.text1.text);
		Assert.Equal("성공 여부 : True", sample.text2.text);

		Tap("SaveButton");
		Assert.Equal("저장 성공", sample.text0.text);
		// The byte count is parsed from text2's first word, group separators allowed, and the
		// whole text rebuilt from it: 1,234,567 bytes would give 1,205 kilobytes by integer
		// division by 1024.
		int bytes = int.Parse(sample.text2.text.Split(' ')[0], NumberStyles.AllowThousands);
		Assert.Equal($"{bytes:##,0} 바이트\n{bytes / 1024:##,0} 킬로바이트", sample.text2.text);
		Tap("LoadButton");
		Assert.Equal("로드 성공", sample.text0.text);
		CloudTestClass loaded = null;
		// Reading the same key back checks the round trip: 10000 inner entries, the last one's
		// text intact, and a serialized length equal to the count shown.
		gpgs.LoadToCloud<CloudTestClass>("cloudKey", (c, status) => loaded = c);
		Assert.Equal(10000, loaded.innerClass.Count);
		Assert.Equal("이것은 이너 클래스 : 9999", loaded.innerClass[9999].testString2);
		Assert.Equal(bytes, gpgs.ToByteArray(loaded).Length);

		Tap("InitBillingButton");
		// The purchase runs after InitBilling and is declined, so the result reads False with
		// PaymentDeclined.
		Tap("BillingButton");
		Assert.Equal("결제 결과 : False", sample.text1.text);
		Assert.Equal("PaymentDeclined", sample.text2.text);

		Tap("LocalPushButton");
		// The local push button schedules two notifications, after 5 and 10 seconds.
		Assert.Equal(new[] { 5d, 10d }, NotificationManager.Pending.Select(n => n.Delay.TotalSeconds));
		NoErrors();
	}

	[Fact]
	public void TheJsonSamplesGetTheirModelBackFromJsonAndBson()
	{
		Assert.Equal(new[] { "4" }, Logged(() => new JNSimpleObjectSample().Sample()));
		var bson = Logged(() => new JNBsonSample().Sample());
		Assert.Equal("Simple Object", bson[1]);
		// A BSON document starts with its total length as a little-endian 32-bit integer, so on a
		// little-endian host the first four decoded bytes equal the array's length.
		var bytes = Convert.FromBase64String(bson[0]);
		Assert.Equal(bytes.Length, BitConverter.ToInt32(bytes, 0));
	}

	[Fact]
	public void CsvReaderReadsADataTableAndFillsEmptyCellsToTheHeaderWidth()
	{
		var sound = Resources.Load<TextAsset>("DataTable/Sound");
		var lines = CSVReader.ReadAllLine(sound);
		Assert.Equal("SoundType,SourceName", lines[0]);
		Assert.Equal(new[] { "ST_BGM_1", "bgm_1" }, lines[4].Split(','));
		Assert.Equal(new[] { "SoundType", "SourceName" }, new CSVReader(sound).ReadCSVLine());

		// The input mixes CRLF and LF endings, a blank line, an empty cell, a backslash-n inside a
		// cell, a row longer than the header and a shorter one.
		var csv = new CSVReader(System.Text.Encoding.UTF8.GetBytes("a,b,c\r\n\r\n1,,3\nx,y\\nz,w,extra\n4,5"));
		Assert.Equal(new[] { "a", "b", "c" }, csv.ReadCSVLine());
		// The blank line is skipped and the empty middle cell reads as "0".
		Assert.Equal(new[] { "1", "0", "3" }, csv.ReadCSVLine());
		// The literal backslash-n becomes a newline, and the cell past the header's three is
		// dropped.
		Assert.Equal(new[] { "x", "y\nz", "w" }, csv.ReadCSVLine());
		Assert.Equal(new[] { "4", "5", "0" }, csv.ReadCSVLine()); // a short row: its missing cells as empty ones
		// Past the last row ReadCSVLine returns null.
		Assert.Null(csv.ReadCSVLine());
	}

	[Fact]
	public void TheScoreTextsGradientColoursItsMeshBottomToTopAndThePoolHandsListsBackEmpty()
	{
		Launch();
		// global:: picks the project's Gradient component rather than UnityEngine.Gradient.
		var gradient = Screen<GameUI>().scoreText.GetComponent<global::Gradient>();
		gradient.bottomColor = new Color32(0, 0, 200, 255);
		gradient.topColor = new Color32(200, 0, 0, 255);
		UIVertex At(float y) => new UIVertex { position = new Vector3(0, y, 0), color = Color.white };
		var mesh = new VertexHelper();
		mesh.AddUIVertexTriangleStream(new List<UIVertex> { At(-20), At(80), At(30) });
		// The pooled list is refilled from the mesh by each Colours call.
		var list = UiEffectListPool<UIVertex>.Get();
		(int, int)[] Colours() { mesh.GetUIVertexStream(list); return list.Select(v => ((int)v.color.r, (int)v.color.b)).ToArray(); }

		gradient.ModifyMesh(mesh); // the score is hidden until the first drag: its mesh stays as it is
		Assert.Equal(new[] { (255, 255), (255, 255), (255, 255) }, Colours());
		Drag(GoalDrag);
		gradient.ModifyMesh(mesh);
		// Colours are interpolated over the mesh's height: y -20 is the bottom (blue 200), y 80
		// the top (red 200), and y 30 lies at (30 + 20) / 100 = 0.5, giving 100 of each.
		Assert.Equal(new[] { (0, 200), (200, 0), (100, 100) }, Colours());
		gradient.ModifyMesh(new VertexHelper()); // an empty text: nothing to colour
		// Release empties the list, and the next Get hands the same instance back.
		UiEffectListPool<UIVertex>.Release(list);
		Assert.Empty(list);
		Assert.Same(list, UiEffectListPool<UIVertex>.Get());
	}

	[Fact]
	public void TableListsItsCellsInOrderAndAutoDestroyRemovesItsObjectAfterItsDelay()
	{
		var table = new GameObject("Table", typeof(RectTransform)).AddComponent<Table>();
		var cells = Enumerable.Range(0, 3).Select(i => new GameObject("Cell" + i, typeof(RectTransform)).GetComponent<RectTransform>()).ToList();
		cells.ForEach(c => c.SetParent(table.transform, false));
		var effect = new GameObject("Effect").AddComponent<AutoDestroy>();
		effect.destroySec = 0.5f;
		// At 0.45 s of the 0.5 s delay the object still exists; 0.1 s later it is destroyed, which
		// Unity's == reports as null.
		Run(0.45f);
		Assert.Equal(cells, table.rectTransList);
		Assert.True(effect != null);
		Run(0.1f);
		Assert.True(effect == null);
		NoErrors();
	}

	[Fact]
	public void TableLoaderSkipsLinesTwoToFourPadsShortRowsCutsLongOnesAndLogsBadOnes()
	{
		var file = Path.Combine(AppContext.BaseDirectory, "Resources", "DataTable", "TestBasket.csv");
		File.WriteAllText(file, "BasketType,Net,Back,Front\nenum,string,string,string\nBT_NotGoal,skipped,skipped,skipped\n-\n"
			+ "BT_Current,n1,b1,f1\nBT_ChallengeGoal,n2\nBT_Bogus,n3,b3,f3\nBT_NotGoal,n4,b4,f4,extra\nBT_Current,n5,,f5\n");
		var stage = Path.Combine(AppContext.BaseDirectory, "Resources", "DataTable", "TestStage.csv");
		File.WriteAllText(stage, "StageType,StageRate0,StageRate1,BarrierType,MoveType,MoveSec,BasketRotation,MinMovePos,MaxMovePos\n-\n-\n-\n"
			+ "ST_Normal,0,10,BT_HorizontalLine,MT_None,1.5,0,-0.5,1\n");
		var culture = CultureInfo.CurrentCulture;
		try
		{
			var tables = MonoSingleton<DataTableManager>.instance;
			List<cBasket> rows = null;
			var log = Logged(() => rows = tables.TableLoader<cBasket>("TestBasket"));
			// Four rows come back: the BT_Bogus row is dropped, the short row padded with empty
			// strings, the long row cut to four cells.
			Assert.Equal(new[] { BasketType.BT_Current, BasketType.BT_ChallengeGoal, BasketType.BT_NotGoal, BasketType.BT_Current }, rows.Select(r => r.BasketType));
			Assert.Equal(("n2", "", ""), (rows[1].BasketNetImgName, rows[1].BasketBackImgName, rows[1].BasketFrontImgName));
			Assert.Equal("f4", rows[2].BasketFrontImgName);
			Assert.Equal(("n5", "", "f5"), (rows[3].BasketNetImgName, rows[3].BasketBackImgName, rows[3].BasketFrontImgName));
			Assert.Contains(log, l => l.Contains("TestBasket , 테이블의  , 6 ,  라인"));

			// On a device whose numbers read 1.234,5 the tables still read with a dot.
			var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
			(comma.NumberFormat.NumberDecimalSeparator, comma.NumberFormat.NumberGroupSeparator) = (",", ".");
			// With a comma as the decimal separator, MoveSec, MinMovePos and MaxMovePos must still
			// read 1.5, -0.5 and 1, as must the first values of the BarrierPos and ChallengeGame
			// tables.
			CultureInfo.CurrentCulture = comma;
			var row = tables.TableLoader<cStage>("TestStage").Single();
			Assert.Equal((1.5f, -0.5f, 1f), (row.MoveSec, row.MinMovePos, row.MaxMovePos));
			Assert.Equal(1.5f, tables.TableLoader<cBarrierPos>("BarrierPos")[0].PosX);
			Assert.Equal(-1.68f, tables.TableLoader<cChallengeGame>("ChallengeGame")[0].X);
		}
		finally { CultureInfo.CurrentCulture = culture; File.Delete(file); File.Delete(stage); }
	}

	[Fact]
	public void SignedOutTheCloudAndLeaderboardCallsFailWithoutAskingPlayGames()
	{
		// The player closes the sign-in at the launch: nothing goes to Firebase or the cloud.
		GooglePlayGames.PlayGamesLocalUser.Cancel = true;
		// The finally clears Cancel so later launches sign in again.
		try
		{
			var launch = Logged(() => Launch());
			Assert.Contains("[PlayGames] sign-in cancelled", launch);
			Assert.DoesNotContain(launch, l => l.Contains("구글 로그인 완료") || l.StartsWith("[PlayGames] open"));
			// With sign-in cancelled no device id is stored.
			Assert.True(string.IsNullOrEmpty(GameData.optionInfo.deviceID));
		}
		finally { GooglePlayGames.PlayGamesLocalUser.Cancel = false; }

		Launch("GoogleSDKSample");
		var sample = UnityEngine.Object.FindObjectOfType<GoogleSDKSample>();
		var gpgs = MonoSingleton<GPGSManager>.instance;
		// Signed out, the save fails with AuthenticationError and the load fails as well.
		Tap("SignOutButton");
		Tap("SaveButton");
		Assert.Equal(("저장 실패", "AuthenticationError"), (sample.text0.text, sample.text1.text));
		Tap("LoadButton");
		Assert.Equal("로드 실패", sample.text0.text);

		UIStatus? shown = null;
		// scores starts as an empty array, so finding it null proves the callback ran; each call
		// answers at once without any Play Games log line.
		IScore[] scores = new IScore[0];
		bool? reported = null;
		var log = Logged(() =>
		{
			gpgs.ShowLeaderboard(s => shown = s);
			gpgs.LordLeaderboardScores(Board, s => scores = s);
			gpgs.SetLeaderboardScore(5, Board, ok => reported = ok);
		});
		Assert.Equal(UIStatus.NotAuthorized, shown);
		Assert.Null(scores);
		Assert.False(reported);
		Assert.DoesNotContain(log, l => l.StartsWith("[PlayGames]"));
		NoErrors();
	}

	[Fact]
	public void DataManagerSavesAndLoadsEveryLocalDataType()
	{
		Launch();
		var data = MonoSingleton<DataManager>.instance;
		// Right after launch the stored option volume loads as 1.
		Assert.Equal(1f, data.Load<GameData.OptionInfo>(LocalDataType.LDT_Option).volume);
		GameData.inGameInfo.bestScore = 11;
		GameData.customizeInfo.ballCustomizeType = CustomizeBallType.CBT_Normal_2;
		GameData.optionInfo.volume = 0.25f;
		GameData.walletInfo.cashFish = 12;
		GameData.bonusInfo.nextTick = 13;
		GameData.missionInfo.lastAttendDay = 14;
		GameData.challengeInfo.hoop = 15;
		// One Save writes all seven local data types; each Load reads its own type back, and a
		// distinct value per field shows a mixed-up type.
		data.Save();
		Assert.Equal(11, data.Load<GameData.InGameInfo>(LocalDataType.LDT_Ingame).bestScore);
		Assert.Equal(CustomizeBallType.CBT_Normal_2, data.Load<GameData.CustomizeInfo>(LocalDataType.LDT_Customize).ballCustomizeType);
		Assert.Equal(0.25f, data.Load<GameData.OptionInfo>(LocalDataType.LDT_Option).volume);
		Assert.Equal(12, data.Load<GameData.WalletInfo>(LocalDataType.LDT_Wallet).cashFish);
		Assert.Equal(13, data.Load<GameData.BonusInfo>(LocalDataType.LDT_Bonus).nextTick);
		Assert.Equal(14, data.Load<GameData.MissionInfo>(LocalDataType.LDT_Mission).lastAttendDay);
		Assert.Equal(15, data.Load<GameData.ChallengeInfo>(LocalDataType.LDT_Challenge).hoop);
	}
}
