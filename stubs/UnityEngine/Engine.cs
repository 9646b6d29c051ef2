// Stand-in for the Unity player's frame loop, plain and headless. The class Engine is the stand-in's own: the host
// drives the game through it (RegisterScene, RegisterPrefab, LoadScene, Frame, Pause, Quit, Reset); the rest of the
// engine calls it to deliver messages, run coroutines and Invokes, and destroy objects at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<Component> awakeQueue;
		static string pendingScene;
		static float fixedAccumulator;

		/// <summary>Errors the scripts raised (exceptions in messages, coroutines and Invokes), also printed as they happen.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>The scene last loaded.</summary>
		public static string ActiveScene { get; private set; } = "";

		// ---- the host's calls ----
		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		/// <summary>Builds a prefab asset: it gets no messages and no Find sees it; Resources.Load(path) and Instantiate use it.</summary>
		public static GameObject RegisterPrefab(string path, Func<GameObject> build)
		{
			var go = Building(build, false);
			go.isAsset = true;
			prefabs[path] = go;
			return go;
		}

		/// <summary>Loads a scene at once (as the player does for the first scene).</summary>
		public static void LoadScene(string name) { pendingScene = name; SwitchScene(); }

		/// <summary>Runs one frame of dt seconds of real time.</summary>
		public static void Frame(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			foreach (var mb in Live()) if (!mb.started && mb.enabled) { mb.started = true; Send(mb, "Start", null); }
			fixedAccumulator += Time.deltaTime;
			// Runs every fixed step the accumulated time allows, with no cap. After a long frame
			// this can mean many FixedUpdate calls, whereas Unity limits the catch-up with
			// Time.maximumDeltaTime.
			while (fixedAccumulator >= Time.fixedDeltaTime)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				foreach (var mb in Live()) if (mb.started && mb.enabled) Send(mb, "FixedUpdate", null);
				if (Physics2D.autoSimulation) Physics2D.Simulate(Time.fixedDeltaTime);
			}
			foreach (var mb in Live()) if (mb.started && mb.enabled) Send(mb, "Update", null);
			foreach (var inv in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(inv);
				if (inv.owner) Send(inv.owner, inv.method, null);
			}
			foreach (var c in coroutines.ToList()) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (var mb in Live()) if (mb.started && mb.enabled) Send(mb, "LateUpdate", null);
			Input.EndFrame();
			foreach (var d in destroys.Where(d => d.due <= Time.time).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
			if (pendingScene != null) SwitchScene();
		}

		public static void Pause(bool paused) { foreach (var mb in Live()) Send(mb, "OnApplicationPause", paused); }
		/// <summary>
		/// Only delivers OnApplicationQuit. When Unity quits, it goes on to disable and destroy
		/// every object, sending OnDisable and OnDestroy.
		/// </summary>
		public static void Quit() { foreach (var mb in Live()) Send(mb, "OnApplicationQuit", null); }

		/// <summary>Destroys every object and clears the clock, so a test can launch the game anew.</summary>
		public static void Reset()
		{
			// Objects made while the old ones go (a singleton asked for in OnDisable or OnDestroy) go too: a new launch starts from none.
			for (int i = 0; i < 5 && objects.Any(g => g.transform.parent == null && !g.isAsset && !g.destroyed); i++)
				foreach (var go in objects.Where(g => g.transform.parent == null && !g.isAsset).ToList()) DestroyNow(go);
			objects.RemoveAll(g => g.destroyed);
			coroutines.Clear(); invokes.Clear(); destroys.Clear(); Errors.Clear();
			pendingScene = null; fixedAccumulator = 0f; Application.quitRequested = false;
			Time.time = 0f; Time.startup.Restart(); Time.timeScale = 1f; Time.frameCount = 0;
		}

		// ---- the engine's own bookkeeping ----
		internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset).ToList();
		static List<MonoBehaviour> Live() => behaviours.Where(b => b.awoken && !b.destroyed && b.go.activeInHierarchy).ToList();

		internal static void Created(GameObject go) => objects.Add(go);

		internal static T Building<T>(Func<T> build, bool wake)
		{
			var outer = awakeQueue;
			awakeQueue = new List<Component>();
			try { return build(); }
			finally
			{
				var queue = awakeQueue;
				awakeQueue = outer;
				if (wake) foreach (var c in queue) Wake(c);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (awakeQueue != null) awakeQueue.Add(c);
			else Wake(c);
		}

		static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.awoken || mb.destroyed || !mb.go.activeInHierarchy || mb.go.transform.root.gameObject.isAsset) return;
			mb.awoken = true;
			Send(mb, "Awake", null);
			if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Send(mb, "OnEnable", null);
		}

		static IEnumerable<GameObject> Subtree(GameObject go) => new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Subtree(c.gameObject)));

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (go.transform.root.gameObject.isAsset) return;
			foreach (var g in Subtree(go).Where(g => ActiveBelow(g, go)).ToList())
				foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (!nowActive)
					{
						if (!mb.awoken) continue;
						StopCoroutines(c => c.owner == mb);
						if (mb.enabled) Send(mb, "OnDisable", null);
					}
					else if (!mb.awoken) { if (awakeQueue == null) Wake(mb); }
					else if (mb.enabled) Send(mb, "OnEnable", null);
				}
		}

		static bool ActiveBelow(GameObject g, GameObject top)
		{
			for (var t = g.transform; t.gameObject != top; t = t.parent) if (!t.gameObject.activeSelf) return false;
			return true;
		}

		internal static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}

		/// <summary>Calls the named message on one behaviour, with arg if it takes one; an IEnumerator result runs as a coroutine.</summary>
		internal static bool Send(MonoBehaviour mb, string name, object arg)
		{
			var m = Find(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				var result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator e && mb.go.activeInHierarchy) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Fail(ex.InnerException); }
			return true;
		}

		static void Fail(Exception ex)
		{
			Errors.Add(ex.ToString());
			Debug.LogError(ex);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(Func<Coroutine, bool> which) { foreach (var c in coroutines.Where(which)) c.done = true; }

		static void Step(Coroutine c)
		{
			if (c.done || c.frame == Time.frameCount) return;
			if (!c.owner || !c.owner.go.activeInHierarchy) { c.done = true; return; }
			// Any other yielded value, null included, resumes in the next frame's coroutine pass.
			// Unity resumes some yield instructions at other points of the frame, such as after
			// the fixed step or at the end of the frame.
			switch (c.wait)
			{
				case float due when due > Time.time: return;
				case Coroutine inner when !inner.done: return;
				case AsyncOperation op when !op.isDone: return;
			}
			Advance(c);
		}

		static void Advance(Coroutine c)
		{
			c.wait = null;
			c.frame = Time.frameCount;
			while (!c.done)
			{
				bool more;
				try { more = c.stack.Peek().MoveNext(); }
				catch (Exception ex) { Fail(ex); c.done = true; return; }
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				var y = c.stack.Peek().Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y is WaitForSeconds w ? Time.time + w.seconds : y;
				return;
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));
		internal static void CancelInvokes(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));

		internal static void QueueDestroy(Object obj, float delay) => destroys.Add((obj, Time.time + delay));

		/// <summary>
		/// A Transform passed here only gets marked destroyed, while its object and the object's
		/// other components stay. Unity refuses to destroy a Transform and logs an error.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				bool active = go.activeInHierarchy;
				foreach (var c in go.transform.children.ToList()) DestroyNow(c.gameObject);
				foreach (var c in go.components.ToList()) Dispose(c, active);
				go.transform.parentTrans?.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c && !(c is Transform)) { Dispose(c, c.go.activeInHierarchy); c.go.components.Remove(c); }
			else obj.destroyed = true;
		}

		static void Dispose(Component c, bool active)
		{
			if (c is MonoBehaviour mb && mb.awoken)
			{
				if (active && mb.enabled) Send(mb, "OnDisable", null);
				Send(mb, "OnDestroy", null);
				StopCoroutines(x => x.owner == mb);
			}
			c.destroyed = true;
			if (c is MonoBehaviour b) behaviours.Remove(b);
		}

		static void SwitchScene()
		{
			var name = pendingScene;
			pendingScene = null;
			if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
			foreach (var go in LiveObjects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
			ActiveScene = name;
			Building(() => { build(); return 0; }, true);
			SceneManager.sceneLoadedCount++;
		}

		internal static void RequestScene(string name) => pendingScene = name;
	}

	/// <summary>Instantiate's deep clone: every object and component anew, serialized fields copied, references into the tree remapped.</summary>
	static class Cloner
	{
		internal static T Clone<T>(T original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? pose) where T : Object
		{
			// Any Object that is neither a GameObject nor a Component, such as a Material, comes
			// back as the same instance. Unity's Instantiate makes a new copy of it.
			if (!(original is GameObject) && !(original is Component)) return original;
			var srcRoot = original as GameObject ?? ((Component)(object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject root = null;
			Engine.Building(() =>
			{
				root = Copy(srcRoot, map);
				root.name = srcRoot.name + "(Clone)";
				foreach (var pair in map.ToList()) if (pair.Key is Component sc) CopyFields(sc, pair.Value, map);
				if (pose != null) { root.transform.position = pose.Value.pos; root.transform.rotation = pose.Value.rot; }
				if (parent != null) root.transform.SetParent(parent, worldStays);
				return 0;
			}, true);
			return (T)map[original];
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.SetActive(src.activeSelf);
			if (src.transform is RectTransform) go.AddComponent<RectTransform>();
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components.Where(c => !(c is Transform))) map[c] = go.AddComponent(c.GetType());
			foreach (var child in src.transform.children) Copy(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (var t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					bool engine = t.Assembly == typeof(Object).Assembly;
					if (!engine && !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !engine && !Serializable(f.FieldType)) continue;
					f.SetValue(dst, Value(f.GetValue(src), map));
				}
		}

		static bool Serializable(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType && t.Namespace == "UnityEngine"
			|| typeof(Object).IsAssignableFrom(t) || t.IsArray && Serializable(t.GetElementType())
			|| t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
			|| t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && t.Assembly != typeof(object).Assembly;

		static object Value(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return v;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(Value(a.GetValue(i), map), i);
					return arr;
				case IList l when v.GetType().IsGenericType:
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) list.Add(Value(x, map));
					return list;
			}
			var type = v.GetType();
			if (type.IsValueType || type.IsSubclassOf(typeof(Delegate))) return v;
			var copy = Activator.CreateInstance(type, true);
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
