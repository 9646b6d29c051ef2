// Stand-in for the Unity player's runtime services, plain and headless: Time, Debug (one line on stdout),
// Application, Screen, orthographic Camera, Canvas, Resources (data tables from the output folder, prefabs the host
// registered, blank placeholders for art), PlayerPrefs kept in a file, Input set by the host, SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		/// <summary>Real time since the launch, read from the wall clock, not the frames.</summary>
		public static float realtimeSinceStartup => (float)startup.Elapsed.TotalSeconds;
		internal static readonly System.Diagnostics.Stopwatch startup = System.Diagnostics.Stopwatch.StartNew();
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		static readonly object gate = new object();
		static void Write(string prefix, object message) { lock (gate) Console.WriteLine(prefix + message); }
		public static void Log(object message) => Write("", message);
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogError(object message) => Write("Error: ", message);
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>Set by Quit; the host ends the run when it sees it.</summary>
		public static bool quitRequested { get; internal set; }
		public static void Quit() { Debug.Log("Application.Quit"); quitRequested = true; Engine.Quit(); }
	}

	public static class Screen
	{
		/// <summary>The screen size in pixels; the host may set it.</summary>
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float depth;

		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
		float HalfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - c.x) / HalfWidth * Screen.width / 2f + Screen.width / 2f,
				(p.y - c.y) / orthographicSize * Screen.height / 2f + Screen.height / 2f, p.z - c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var c = transform.position;
			return new Vector3(c.x + (s.x - Screen.width / 2f) / (Screen.width / 2f) * HalfWidth,
				c.y + (s.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, c.z + s.z);
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; } = "";
		public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset))
			{
				var file = new[] { ".csv", ".txt", ".json" }.Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e)).FirstOrDefault(File.Exists);
				return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			if (type == typeof(GameObject) && Engine.prefabs.TryGetValue(path, out var prefab)) return prefab;
			if (!placeholders.TryGetValue(path + "|" + type.Name, out var o) || !o)
			{
				o = type == typeof(GameObject) ? Engine.RegisterPrefab(path, () => new GameObject(Path.GetFileName(path))) : (Object)Activator.CreateInstance(type);
				o.name = Path.GetFileName(path);
				placeholders[path + "|" + type.Name] = o;
			}
			return o;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>The file the prefs live in: PLAYERPREFS_FILE, else PlayerPrefs.json in the working folder.</summary>
		public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.json";
		static Dictionary<string, string> data;
		static string loadedFrom;

		static Dictionary<string, string> Data
		{
			get
			{
				if (data == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				}
				return data;
			}
		}
		static void Set(string key, string value) { Data[key] = value; File.WriteAllText(FilePath, JsonSerializer.Serialize(data)); }

		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void SetString(string key, string value) => Set(key, value);
		public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
		/// <summary>Drops what was read, so the next call reads the file again (a new launch).</summary>
		public static void Reload() => data = null;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		static bool pressed, wasPressed;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static bool GetMouseButton(int button) => button == 0 && pressed;
		public static bool GetMouseButtonDown(int button) => button == 0 && pressed && !wasPressed;
		public static bool GetMouseButtonUp(int button) => button == 0 && !pressed && wasPressed;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

		/// <summary>The host's: the pointer's position and whether button 0 is held, from the next frame on.</summary>
		public static void SetMouse(Vector3 position, bool held) { mousePosition = position; next = held; }
		/// <summary>The host's: the key reads as pressed down during the next frame.</summary>
		public static void PressKey(KeyCode key) => queued.Add(key);
		static bool next;
		static readonly List<KeyCode> queued = new List<KeyCode>();
		internal static void BeginFrame() { pressed = next; keys.UnionWith(queued); queued.Clear(); }
		internal static void EndFrame() { wasPressed = pressed; keys.Clear(); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone => SceneManagement.SceneManager.sceneLoadedCount > loadsBefore;
		internal int loadsBefore = SceneManagement.SceneManager.sceneLoadedCount;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static int sceneLoadedCount;
		public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
		public static AsyncOperation LoadSceneAsync(string sceneName) { var op = new AsyncOperation(); Engine.RequestScene(sceneName); return op; }
	}
}
