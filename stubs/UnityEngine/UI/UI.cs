// Stand-in for the game engine's UI pieces (UnityEngine.UI): components that hold their state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent
		{
			readonly List<UnityAction> listeners = new List<UnityAction>();
			public void AddListener(UnityAction call) { listeners.Add(call); }
			public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
		}

		/// <summary>
		/// Only AddListener and Invoke exist here; Unity's event also has RemoveListener and
		/// RemoveAllListeners.
		/// </summary>
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ScrollRect : Behaviour
	{
		public float horizontalNormalizedPosition;
		public Vector2 velocity;
	}
}
