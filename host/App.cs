// The start: plays the Unity player's part. Registers the scenes and prefabs, loads the first scene, runs frames,
// and turns typed commands into touches, button taps and app events, printing what happens.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class App
{
	public const float FrameTime = 1f / 60f;
	static bool registered;

	/// <summary>Launches the player anew at the first scene; a second launch finds what the first saved.</summary>
	public static void Launch(string scene = "Logo")
	{
		Engine.Reset();
		PlayerPrefs.Reload();
		GooglePlayGames.PlayGamesPlatform.Relaunch();
		// A new process: the game's static state (GameData and the like) starts from its initial values.
		// (Reflection's Invoke runs a type initializer only once: a dynamic method calls it again.)
		foreach (var type in typeof(GameData).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters && t.TypeInitializer != null))
		{
			var rerun = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
			var il = rerun.GetILGenerator();
			il.Emit(System.Reflection.Emit.OpCodes.Call, type.TypeInitializer);
			il.Emit(System.Reflection.Emit.OpCodes.Ret);
			rerun.Invoke(null, null);
		}
		if (!registered) { registered = true; Scenes.Register(); Prefabs.Register(); }
		Engine.LoadScene(scene);
		Run(FrameTime);
	}

	/// <summary>Runs frames for that much time: at once, or in real time (the scripts also read the wall clock).</summary>
	public static void Run(float seconds, bool realTime = false)
	{
		var clock = Stopwatch.StartNew();
		float last = 0f;
		for (float t = 0f; t < seconds - 1e-4f;)
		{
			float dt = FrameTime;
			if (realTime)
			{
				Thread.Sleep(15);
				float now = (float)clock.Elapsed.TotalSeconds;
				dt = now - last;
				last = now;
			}
			Engine.Frame(dt);
			t += dt;
		}
	}

	/// <summary>Presses at from, moves to to over a few frames and releases, as a finger would.</summary>
	public static void Drag(Vector2 from, Vector2 to, int steps = 10)
	{
		Press(from);
		for (int i = 1; i <= steps; i++) Press(Vector3.Lerp(from, to, i / (float)steps));
		Release();
	}

	/// <summary>Holds the finger down at that point for a frame: a press, or a move while held.</summary>
	public static void Press(Vector2 at) { Input.SetMouse(at, true); Engine.Frame(FrameTime); }
	public static void Release() { Input.SetMouse(Input.mousePosition, false); Engine.Frame(FrameTime); }

	/// <summary>Presses Escape, then runs a frame so that a screen it opened has started before the next tap, as after Tap.</summary>
	public static void Escape() { Input.PressKey(KeyCode.Escape); Engine.Frame(FrameTime); Engine.Frame(FrameTime); }

	/// <summary>The open screens, bottom first (UIManager's stack).</summary>
	public static List<Canvas> OpenScreens()
	{
		var manager = UnityEngine.Object.FindObjectOfType<UIManager>();
		if (manager == null) return new List<Canvas>();
		var list = (List<Canvas>)typeof(UIManager).GetField("canvasList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(manager);
		return list.Where(c => c != null).ToList();
	}

	/// <summary>The roots to search, the top screen first, then the other screens, then the rest of the scene.</summary>
	static IEnumerable<T> Find<T>(string name) where T : Component
	{
		// The one drawn on top first: by camera depth, then the newest (on Escape UIManager pushes ChallengeIngameUI
		// back above the pause popup it opens, at the same depth).
		var screens = OpenScreens().OrderByDescending(c => c.worldCamera != null ? c.worldCamera.depth : 0).ThenByDescending(c => c.GetInstanceID()).Select(c => c.gameObject).ToList();
		var rest = UnityEngine.Object.FindObjectsOfType<T>().Where(x => !screens.Any(s => x.transform.IsChildOf(s.transform)));
		return screens.SelectMany(s => s.GetComponentsInChildren<T>()).Concat(rest).Where(x => x.name == name);
	}

	/// <summary>Taps the index-th active, interactable button of that name: its onClick runs, as a player's tap would.</summary>
	public static bool Tap(string name, int index = 0)
	{
		var button = Find<Button>(name).Where(b => b.interactable).ElementAtOrDefault(index);
		if (button == null) return false;
		button.onClick.Invoke();
		Engine.Frame(FrameTime);
		return true;
	}

	public static bool Flip(string name, int index = 0)
	{
		var toggle = Find<Toggle>(name).ElementAtOrDefault(index);
		if (toggle == null) return false;
		toggle.isOn = !toggle.isOn;
		Engine.Frame(FrameTime);
		return true;
	}

	/// <summary>What the player sees: the open screens with their visible elements, then the game's state.</summary>
	public static string Show()
	{
		var sb = new StringBuilder();
		var screens = OpenScreens();
		sb.AppendLine("scene: " + Engine.ActiveScene + " | screens: " + string.Join(" > ", screens.Select(c => c.name.Replace("(Clone)", ""))));
		var roots = screens.Select(c => c.gameObject).ToList();
		if (roots.Count == 0) roots = UnityEngine.Object.FindObjectsOfType<Canvas>().Select(c => c.gameObject).ToList();
		foreach (var root in roots)
		{
			sb.AppendLine("[" + root.name.Replace("(Clone)", "") + "]");
			Line(sb, "buttons", root.GetComponentsInChildren<Button>().Where(b => b.interactable).Select(b => b.name));
			Line(sb, "texts", root.GetComponentsInChildren<Text>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)).Select(t => t.name + "=\"" + t.text + "\""));
			Line(sb, "images", root.GetComponentsInChildren<Image>().Where(i => i.enabled && i.sprite != null).Select(i => i.name + "=" + i.sprite.name));
			Line(sb, "toggles", root.GetComponentsInChildren<Toggle>().Select(t => t.name + "=" + (t.isOn ? "on" : "off")));
			Line(sb, "sliders", root.GetComponentsInChildren<Slider>().Select(s => s.name + "=" + s.value.ToString("0.##", CultureInfo.InvariantCulture)));
		}
		var ball = UnityEngine.Object.FindObjectOfType<Ball>();
		sb.Append("ice " + GameUtils_Wallet.GetResource(ResourceType.RT_Ice) + " fish " + GameUtils_Wallet.GetResource(ResourceType.RT_Fish));
		sb.Append(" | score " + GameData.inGameInfo.score + " best " + GameData.inGameInfo.bestScore + " stage " + GameData.inGameInfo.stage);
		sb.Append(" | ball " + (ball != null ? ball.GetBallState() + " at " + ball.transform.position + " " + ball.sprite?.sprite?.name : "none"));
		var bg = UnityEngine.Object.FindObjectOfType<BGManager>();
		if (bg != null) sb.Append(" | bg " + Hex(bg.bg.material.GetColor("_Color2")) + " over " + Hex(bg.bg.material.GetColor("_Color")));
		var baskets = UnityEngine.Object.FindObjectOfType<BasketManager>();
		var guide = UnityEngine.Object.FindObjectOfType<Trajectory>();
		if (guide != null) sb.Append(" | guide at " + string.Join(" ", Enumerable.Range(0, guide.transform.childCount).Select(i => (Vector2)guide.transform.GetChild(i).position)));
		if (baskets != null && baskets.basket0.gameObject.activeSelf) sb.Append(" | baskets at " + baskets.basket0.transform.position + " " + baskets.basket1.transform.position);
		foreach (var pickup in UnityEngine.Object.FindObjectsOfType<Ice>().Cast<Component>().Concat(UnityEngine.Object.FindObjectsOfType<Fish>()).Concat(UnityEngine.Object.FindObjectsOfType<Barrier>()))
			sb.Append(" | " + pickup.name.Replace("(Clone)", "") + " at " + pickup.transform.position);
		var o = GameData.optionInfo;
		sb.Append(" | volume " + AudioListener.volume + " music " + (o.bgm ? "on" : "off") + " vibrate " + (o.vibrate ? "on" : "off") + (o.removeAds ? " no ads" : ""));
		return sb.ToString();
	}

	static string Hex(Color32 c) => $"#{c.r:X2}{c.g:X2}{c.b:X2}";

	static void Line(StringBuilder sb, string label, IEnumerable<string> items)
	{
		var list = items.ToList();
		if (list.Count > 0) sb.AppendLine("  " + label + ": " + string.Join(", ", list));
	}

	/// <summary>Runs one typed command; false when the player quits.</summary>
	public static bool Command(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		int Index() => w.Length > 2 ? int.Parse(w[2]) : 0;
		switch (w[0])
		{
			case "wait": Run(F(1), true); break;
			case "drag": Drag(new Vector2(F(1), F(2)), new Vector2(F(3), F(4))); break;
			case "press": Press(new Vector2(F(1), F(2))); break;
			case "move": Press(new Vector2(F(1), F(2))); Run(0.1f); break;
			case "release": Release(); break;
			case "tap": if (!Tap(w[1], Index())) Console.WriteLine("no button " + w[1]); break;
			case "toggle": if (!Flip(w[1], Index())) Console.WriteLine("no toggle " + w[1]); break;
			case "escape": Escape(); break;
			case "pause": Engine.Pause(true); break;
			case "resume": Engine.Pause(false); break;
			case "show": Console.WriteLine(Show()); break;
			case "quit": Engine.Quit(); return false;
			default: Console.WriteLine("commands: wait S | drag X1 Y1 X2 Y2 | press X Y | move X Y | release | tap NAME [N] | toggle NAME [N] | escape | pause | resume | show | quit"); break;
		}
		return !Application.quitRequested;
	}

	public static void Main(string[] args)
	{
		Launch(args.Length > 0 ? args[0] : "Logo");
		var lines = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		var clock = Stopwatch.StartNew();
		while (!Application.quitRequested)
		{
			if (lines.TryTake(out var line, 15))
			{
				Console.WriteLine("> " + line);
				// As in the player, an error in a handler is logged and the game goes on.
				try { if (!Command(line)) return; }
				catch (Exception e) { UnityEngine.Debug.LogError(e.InnerException ?? e); }
				clock.Restart();
				continue;
			}
			if (lines.IsCompleted) { Engine.Quit(); return; }
			Engine.Frame((float)clock.Elapsed.TotalSeconds);
			clock.Restart();
		}
	}
}
