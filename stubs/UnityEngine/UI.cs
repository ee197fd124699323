// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): only the members that the game's
// scripts and the example call. Nothing is drawn; the host clicks a button by invoking its onClick.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1;
		public Color color = Color.white;

		public float fillAmount
		{
			get => fill;
			set => fill = Mathf.Clamp01(value);
		}
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		public class ButtonClickedEvent : UnityEvent { }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);

		public void Invoke()
		{
			foreach (var call in calls.ToArray()) call();
		}
	}
}
