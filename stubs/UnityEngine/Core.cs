// Stand-in for the Unity engine's object model, plain and headless: Object (with Unity's null), GameObject,
// Component, Behaviour, MonoBehaviour with its messages, coroutines and Invoke, Transform and RectTransform,
// Instantiate's deep clone. Only what the game's scripts call; the frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		[NonSerialized] private string objName = "";
		[NonSerialized] internal bool destroyed;
		[NonSerialized] private readonly int instanceId = ++lastId;
		private static int lastId;

		// A component's name is its object's name, as in Unity (so it follows a rename, like a clone's "(Clone)").
		public string name
		{
			get => this is Component c && c.go != null ? c.go.name : objName;
			set { if (this is Component c && c.go != null) c.go.name = value; else objName = value; }
		}
		public int GetInstanceID() => instanceId;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
		public override int GetHashCode() => instanceId;

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) Engine.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		/// <summary>
		/// Marks the root of whatever object is given, so a child keeps its whole tree. Unity
		/// applies DontDestroyOnLoad only to root objects and warns for a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null, false, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => Cloner.Clone(original, parent, false, null);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Cloner.Clone(original, parent, worldPositionStays, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Cloner.Clone(original, null, true, (position, rotation));
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Cloner.Clone(original, parent, true, (position, rotation));

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.LiveObjects().Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal Transform trans;
		[NonSerialized] internal bool isAsset, keepOnLoad;
		[NonSerialized] private bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			var rect = components.Contains(typeof(RectTransform));
			trans = rect ? new RectTransform() : new Transform();
			Attach(trans);
			Engine.Created(this);
			foreach (var t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		internal void Attach(Component c) { c.go = this; c.name = name; components.Add(c); }
		public GameObject gameObject => this;
		public Transform transform => trans;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (trans.parent == null || trans.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
		}

		public bool CompareTag(string t) => tag == t;
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (trans.GetType() == type) return trans;
				var old = trans;
				trans = (Transform)Activator.CreateInstance(type);
				trans.CopyPose(old);
				components[components.IndexOf(old)] = trans;
				trans.go = this; trans.name = name;
				return trans;
			}
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(trans, includeInactive, list);
			return list.ToArray();
		}
		public void GetComponentsInChildren<T>(List<T> result) => GetComponentsInChildren(false, result);
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); Collect(trans, includeInactive, result); }
		public void GetComponents<T>(List<T> result) { result.Clear(); result.AddRange(GetComponents<T>()); }
		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			list.AddRange(t.gameObject.components.OfType<T>());
			foreach (var c in t.children.ToArray()) Collect(c, includeInactive, list);
		}
		public T GetComponentInParent<T>()
		{
			for (var t = trans; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default;
		}

		/// <summary>
		/// Sends to the behaviours whether or not the object is active, and whether or not they are
		/// enabled. Unity sends no messages to inactive objects.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (var mb in components.OfType<MonoBehaviour>().ToArray()) found |= Engine.Send(mb, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Compares the whole name with one object's name. A path with '/' therefore finds nothing
		/// here, while Unity's GameObject.Find walks such a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		/// <summary>
		/// No tag list exists in this stub, so an undefined tag just gives null. Unity throws for a
		/// tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string t) => go.CompareTag(t);
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public void GetComponentsInChildren<T>(List<T> result) => go.GetComponentsInChildren(result);
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => go.GetComponentsInChildren(includeInactive, result);
		public void GetComponents<T>(List<T> result) => go.GetComponents(result);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		private bool enabledSelf = true;
		public bool enabled
		{
			get => enabledSelf;
			set
			{
				if (enabledSelf == value) return;
				enabledSelf = value;
				if (this is MonoBehaviour mb && mb.awoken && go.activeInHierarchy) Engine.Send(mb, value ? "OnEnable" : "OnDisable", null);
			}
		}
		public bool isActiveAndEnabled => enabledSelf && go != null && go.activeInHierarchy;
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal bool done;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; stack.Push(routine); }
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(c => c.owner == this && c.routine == routine);
		public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(c => c == routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(c => c.owner == this);
		public static void print(object message) => Debug.Log(message);
		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
		public void CancelInvoke() => Engine.CancelInvokes(this, null);
		public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTrans;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] private Vector3 localPos;
		[NonSerialized] private Quaternion localRot = Quaternion.identity;
		[NonSerialized] private Vector3 scale = Vector3.one;

		internal void CopyPose(Transform o)
		{
			localPos = o.localPos; localRot = o.localRot; scale = o.scale;
			parentTrans = o.parentTrans;
			if (parentTrans != null) parentTrans.children[parentTrans.children.IndexOf(o)] = this;
			children.AddRange(o.children);
			foreach (var c in children) c.parentTrans = this;
		}

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 localScale { get => scale; set => scale = value; }
		public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => parentTrans == null ? localPos : parentTrans.TransformPoint(localPos);
			set => localPos = parentTrans == null ? value : parentTrans.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentTrans == null ? localRot : parentTrans.rotation * localRot;
			set => localRot = parentTrans == null ? value : Quaternion.Inverse(parentTrans.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentTrans == null ? scale : Vector3.Scale(parentTrans.lossyScale, scale);
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = localPos + localRot * Vector3.Scale(scale, p);
			return parentTrans == null ? v : parentTrans.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentTrans != null) p = parentTrans.InverseTransformPoint(p);
			var v = Quaternion.Inverse(localRot) * (p - localPos);
			return new Vector3(Div(v.x, scale.x), Div(v.y, scale.y), Div(v.z, scale.z));
		}
		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) localRot = localRot * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		/// <summary>
		/// Adds v straight to the local position, ignoring the rotation. Unity's Translate defaults
		/// to Space.Self and moves along the object's own rotated axes.
		/// </summary>
		public void Translate(Vector3 v) => localPos += v;

		public Transform parent { get => parentTrans; set => SetParent(value, true); }
		public Transform root => parentTrans == null ? this : parentTrans.root;
		public bool IsChildOf(Transform p) => this == p || parentTrans != null && parentTrans.IsChildOf(p);
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (p == parentTrans) return;
			var pos = position; var rot = rotation; var lossy = lossyScale;
			bool was = go.activeInHierarchy;
			parentTrans?.children.Remove(this);
			parentTrans = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				var ps = p == null ? Vector3.one : p.lossyScale;
				scale = new Vector3(Div(lossy.x, ps.x), Div(lossy.y, ps.y), Div(lossy.z, ps.z));
			}
			if (was != go.activeInHierarchy) Engine.ActivationChanged(go, !was);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public int GetSiblingIndex() => parentTrans == null ? 0 : parentTrans.children.IndexOf(this);
		public void SetSiblingIndex(int i) { if (parentTrans == null) return; parentTrans.children.Remove(this); parentTrans.children.Insert(Math.Min(i, parentTrans.children.Count), this); }
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);

		/// <summary>
		/// Size comes from sizeDelta alone, and anchoredPosition is just the local position;
		/// neither looks at the anchors or the parent. In Unity, sizeDelta equals the size, and
		/// anchoredPosition is measured from the anchors, so the results differ unless the anchors
		/// coincide.
		/// </summary>
		public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
		Vector2 Part(Vector2 f) => new Vector2(sizeDelta.x * f.x, sizeDelta.y * f.y);
		public Vector2 offsetMin
		{
			get => anchoredPosition - Part(pivot);
			set { var max = offsetMax; sizeDelta = max - value; anchoredPosition = value + Part(pivot); }
		}
		public Vector2 offsetMax
		{
			get => anchoredPosition + Part(new Vector2(1f - pivot.x, 1f - pivot.y));
			set { var min = offsetMin; sizeDelta = value - min; anchoredPosition = min + Part(pivot); }
		}
		public void GetWorldCorners(Vector3[] corners)
		{
			var r = rect;
			corners[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
			corners[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
			corners[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
			corners[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
		}
	}
}
