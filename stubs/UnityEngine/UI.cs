// Stand-in for the Unity engine's UI widgets and events: plain state, with the events that the
// host wires and invokes.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T>(T arg);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() => listeners.ForEach(l => l());
	}

	public class UnityEvent<T>
	{
		readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();
		public void AddListener(UnityAction<T> call) => listeners.Add(call);
		public void Invoke(T arg) => listeners.ForEach(l => l(arg));
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic {}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	/// <summary>Setting isOn raises onValueChanged when it changes, as in Unity.</summary>
	public class Toggle : Selectable
	{
		bool _isOn = true;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		public bool isOn {
			get => _isOn;
			set { if (_isOn != value) { _isOn = value; onValueChanged.Invoke(value); } }
		}
	}

	/// <summary>Setting value raises onValueChanged when it changes, as in Unity.</summary>
	public class Dropdown : Selectable
	{
		int _value;
		public UnityEvent<int> onValueChanged = new UnityEvent<int>();
		public int value {
			get => _value;
			set { if (_value != value) { _value = value; onValueChanged.Invoke(value); } }
		}
	}
}
