// Small helpers that build in code what Unity's scene and prefab files would hold: objects, UI elements and
// screens whose buttons are wired to their handlers as the inspector would wire them.
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class B
{
	/// <summary>A new object under parent (or at the root) with the given components.</summary>
	public static GameObject Go(string name, Transform parent = null, params Type[] types)
	{
		var go = new GameObject(name, types);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>A new object under parent carrying T.</summary>
	public static T New<T>(string name, Transform parent = null) where T : Component => Go(name, parent).AddComponent<T>();

	/// <summary>A new UI object (RectTransform) under parent carrying T.</summary>
	public static T UI<T>(string name, Transform parent) where T : Component => Go(name, parent, typeof(RectTransform)).AddComponent<T>();
	public static GameObject UI(string name, Transform parent) => Go(name, parent, typeof(RectTransform));

	public static Text Text(Transform parent, string name, string text = "")
	{
		var t = UI<Text>(name, parent);
		t.text = text;
		return t;
	}

	public static Image Image(Transform parent, string name, string sprite = null)
	{
		var i = UI<Image>(name, parent);
		if (sprite != null) i.sprite = Resources.Load<Sprite>("Sprite/" + sprite);
		return i;
	}

	/// <summary>A button named name whose onClick calls target's method, with the click sound, as the inspector wires it.</summary>
	public static Button Button(Transform parent, string name, Object target, string method)
	{
		var b = Image(parent, name).gameObject.AddComponent<Button>();
		b.gameObject.AddComponent<ButtonClickSound>();
		if (target != null) b.onClick.AddPersistentListener(target, method);
		return b;
	}

	public static Toggle Toggle(Transform parent, string name, Object target, string method)
	{
		var t = UI<Toggle>(name, parent);
		if (target != null) t.onValueChanged.AddPersistentListener(target, method);
		return t;
	}

	public static Slider Slider(Transform parent, string name) => UI<Slider>(name, parent);

	/// <summary>Registers the screen prefab at path: a root named after T with a Canvas, its camera, a GraphicRaycaster and T.</summary>
	public static void Screen<T>(string path, Action<T, Transform> build) where T : Component => Engine.RegisterPrefab(path, () =>
	{
		var root = Go(typeof(T).Name, null, typeof(RectTransform));
		var canvas = root.AddComponent<Canvas>();
		canvas.worldCamera = New<Camera>("Camera", root.transform);
		root.AddComponent<GraphicRaycaster>();
		build(root.AddComponent<T>(), root.transform);
		return root;
	});

	/// <summary>Registers a plain prefab at path.</summary>
	public static GameObject Prefab(string path, Func<GameObject> build) => Engine.RegisterPrefab(path, build);
}
