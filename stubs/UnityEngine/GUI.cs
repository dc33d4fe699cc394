// Stand-in for the game engine (UnityEngine): the immediate-mode GUI. Nothing is drawn; each Label
// and Button of a frame is recorded for the host, and a Button reports the mouse released inside it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = new Color(0, 0, 0);
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public int fontSize;
		public Font font;
		public TextAnchor alignment;
		public bool wordWrap;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
			active = new GUIStyleState { background = other.active.background, textColor = other.active.textColor };
			fontSize = other.fontSize;
			font = other.font;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
		}
	}

	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		static bool clickUsed;
		static readonly Stack<Rect> clips = new Stack<Rect>();
		static readonly Stack<Vector2> offsets = new Stack<Vector2>();

		internal static void BeginFrame()
		{
			clickUsed = false;
			clips.Clear();
			offsets.Clear();
			color = Color.white;
			backgroundColor = Color.white;
		}

		static Vector2 Offset { get { return offsets.Count == 0 ? Vector2.zero : offsets.Peek(); } }

		static Rect Record(string kind, Rect rect, string text, GUIStyle style)
		{
			var r = new Rect(rect.x + Offset.x, rect.y + Offset.y, rect.width, rect.height);
			Texture2D art = style == null ? null : style.normal.background;
			EngineHost.Gui.Add(new GuiRecord { kind = kind, rect = r, text = text ?? string.Empty, art = art == null || art.name == "" ? "-" : art.name });
			return r;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text, style); }

		/// <summary>True in the frame the mouse is released inside the button; the first button hit takes the click.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect r = Record("button", position, text, style);
			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (clickUsed || !Input.GetMouseButtonUp(0) || !r.Contains(mouse)) return false;
			if (clips.Count > 0 && !clips.Peek().Contains(mouse)) return false;
			clickUsed = true;
			return true;
		}

		/// <summary>Offsets the controls inside by the scroll position, kept within the content.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			scrollPosition.x = Mathf.Max(0, Mathf.Min(scrollPosition.x, viewRect.width - position.width));
			scrollPosition.y = Mathf.Max(0, Mathf.Min(scrollPosition.y, viewRect.height - position.height));
			clips.Push(position);
			offsets.Push(new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y));
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			clips.Pop();
			offsets.Pop();
		}
	}
}
