// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events) and event system
// (UnityEngine.EventSystems). Plain and headless: the widgets keep their state and raise their events;
// nothing is drawn, so a raycast hits nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>A listener set in the inspector: serialized, so a clone's event calls the clone's target.</summary>
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		/// <summary>An object set in the inspector as the call's argument (Unity's static parameter), passed instead of the event's value.</summary>
		public Object argument;
		internal void Invoke(object[] args)
		{
			if (!target) return;
			if (argument) args = new object[] { argument };
			var m = target.GetType().GetMethod(methodName, new Type[0]);
			if (args.Length > 0 && target.GetType().GetMethod(methodName, new[] { args[0].GetType() }) is var m1 && m1 != null) m1.Invoke(target, args);
			else m?.Invoke(target, null);
		}
	}

	public abstract class UnityEventBase
	{
		public List<PersistentCall> persistentCalls = new List<PersistentCall>();
		/// <summary>The stand-in's own, as the inspector (or the editor's UnityEventTools) adds a listener: the host wires prefabs with it.</summary>
		public void AddPersistentListener(Object target, string methodName, Object argument = null) => persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
	}

	public class UnityEvent : UnityEventBase
	{
		[NonSerialized] readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void RemoveAllListeners() => calls.Clear();
		public void Invoke() { foreach (var p in persistentCalls.ToArray()) p.Invoke(new object[0]); foreach (var c in calls.ToArray()) c(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized] readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
		public void RemoveAllListeners() => calls.Clear();
		public void Invoke(T0 arg0) { foreach (var p in persistentCalls.ToArray()) p.Invoke(new object[] { arg0 }); foreach (var c in calls.ToArray()) c(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		void OnEnable() => current = this;
		void OnDisable() { if (current == this) current = null; }
		// There is no renderer to hit: the list comes back empty.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();
	}

	public class PointerEventData
	{
		public Vector2 position;
		public PointerEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult { public GameObject gameObject; }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour { public Color color = Color.white; }
	public class Image : Graphic { public Sprite sprite; }
	public class Text : Graphic { public string text = ""; public int fontSize = 14; }

	public class Selectable : UIBehaviour { public bool interactable = true; }

	public class Button : Selectable
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public class ButtonClickedEvent : UnityEvent { }
	}

	public class Toggle : Selectable
	{
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;
		public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
		public class ToggleEvent : UnityEvent<bool> { }
	}

	public class Slider : Selectable
	{
		public float minValue, maxValue = 1f;
		public SliderEvent onValueChanged = new SliderEvent();
		float val;
		public float value { get => val; set { value = Mathf.Clamp(value, minValue, maxValue); if (val == value) return; val = value; onValueChanged.Invoke(value); } }
		public class SliderEvent : UnityEvent<float> { }
	}

	// Fixed column count: children go left to right in rows of constraintCount, rows downwards from the top.
	public class GridLayoutGroup : UIBehaviour
	{
		public int constraintCount = 2;
		public Vector2 cellSize = new Vector2(100f, 100f), spacing;
		public void SetLayoutVertical()
		{
			int i = 0;
			foreach (Transform c in transform)
				if (c.gameObject.activeSelf && c is RectTransform r)
					r.anchoredPosition = new Vector2(r.anchoredPosition.x, -(i++ / constraintCount) * (cellSize.y + spacing.y));
		}
	}
	public class GraphicRaycaster : UIBehaviour { }

	public abstract class BaseMeshEffect : UIBehaviour { public abstract void ModifyMesh(VertexHelper vh); }

	public struct UIVertex { public Vector3 position; public Color32 color; }

	// A mesh as a list of vertices and a triangle list of indices into it.
	public class VertexHelper
	{
		readonly List<UIVertex> verts = new List<UIVertex>();
		readonly List<int> indices = new List<int>();
		public void Clear() { verts.Clear(); indices.Clear(); }
		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); foreach (var i in indices) stream.Add(verts[i]); }
		public void AddUIVertexTriangleStream(List<UIVertex> stream) { foreach (var v in stream) { indices.Add(verts.Count); verts.Add(v); } }
	}
}
