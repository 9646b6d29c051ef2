// Drives the game through the host's scenes without real-time waits: each test launches with its own save file
// and a fixed random seed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
	readonly string cloud = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid() + ".json");

	protected GameTest()
	{
		PlayerPrefs.FilePath = prefs;
		GooglePlayGames.BasicApi.SavedGame.SavedGameClient.FilePath = cloud;
		UnityEngine.Random.InitState(1);
		Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
	}

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(prefs);
		File.Delete(cloud);
	}

	/// <summary>Launches at the game scene (or another), past the Logo.</summary>
	protected static void Launch(string scene = "Scenes/Basketball") => App.Launch(scene);

	protected static void Run(float seconds) => App.Run(seconds);

	/// <summary>Launches at the Logo, which loads the ads, and goes on into the game.</summary>
	protected static void LaunchWithAds()
	{
		Launch("Logo");
		Run(3);
	}

	/// <summary>What the action logs, one line each (not what other threads, such as Firebase's continuations, log meanwhile).</summary>
	protected static string[] Logged(Action action)
	{
		var log = new ThreadLog(Console.Out);
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(log.Other); }
		return log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
	}

	class ThreadLog(TextWriter other) : StringWriter
	{
		public readonly TextWriter Other = other;
		readonly int thread = Environment.CurrentManagedThreadId;
		public override void WriteLine(string line) { if (Environment.CurrentManagedThreadId == thread) base.WriteLine(line); else Other.WriteLine(line); }
	}

	/// <summary>The drag (in screen pixels, from the press to the release) that throws the ball from the lower basket at the start into the upper one.</summary>
	protected static readonly Vector2 GoalDrag = new Vector2(-80, -270);

	protected static void Drag(Vector2 by) => App.Drag(new Vector2(400, 400), new Vector2(400, 400) + by);

	/// <summary>Throws with the given drag and waits for the ball to land.</summary>
	protected static void Throw(Vector2 by, float seconds = 3)
	{
		Drag(by);
		Run(seconds);
	}

	protected static void Tap(string button, int index = 0) => Assert.True(App.Tap(button, index), "no button " + button);

	protected static T Screen<T>() where T : Component => MonoSingleton<UIManager>.instance.Get<T>();

	protected static string[] Screens() => App.OpenScreens().Select(c => c.name.Replace("(Clone)", "")).ToArray();

	protected static void NoErrors() => Assert.Empty(Engine.Errors);
}
