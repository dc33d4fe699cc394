/*
 * Turns one typed line into simulated input for the engine host and returns any text it prints.
 * Run splits the line on spaces and dispatches on the first word. Each input event is followed by
 * a Step. A short line raises IndexOutOfRangeException, a bad number FormatException, and an
 * unknown word ArgumentException. screen prints the active scene, the GUI records, and the active
 * objects' texts, buttons and sprites.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>The typed commands, for Program and the tests alike. Points are GUI pixels from the top-left.</summary>
public static class Commands
{
	/// <summary>Runs one command and returns what it prints.</summary>
	public static string Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return string.Empty;
		switch (w[0])
		{
			case "tap": Tap(F(w[1]), F(w[2])); break;
			case "drag": Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
			case "key":
				if (w[1] != "escape") throw new ArgumentException(w[1]);
				EngineHost.PressKey(KeyCode.Escape);
				EngineHost.Step();
				break;
			// Taking the text after "press " keeps names that contain spaces. A bare "press"
			// throws ArgumentOutOfRangeException, which is an ArgumentException.
			case "press": return Press(line.Trim().Substring(6).Trim());
			case "wait": EngineHost.Run(F(w[1])); break;
			case "screen": return Screen();
			default: throw new ArgumentException(w[0]);
		}
		return string.Empty;
	}

	/// <summary>
	/// Invariant culture makes "1.5" parse the same under any locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Tap(float x, float y)
	{
		EngineHost.MouseDown(x, y);
		EngineHost.Step();
		EngineHost.MouseUp(x, y);
		EngineHost.Step();
	}

	public static void Drag(float x1, float y1, float x2, float y2)
	{
		EngineHost.MouseDown(x1, y1);
		EngineHost.Step();
		// Six even moves end exactly on the end point; a drag from x 0 to 60 moves through 10, 20
		// and so on up to 60.
		for (int i = 1; i <= 6; i++)
		{
			EngineHost.MouseMove(x1 + (x2 - x1) * i / 6f, y1 + (y2 - y1) * i / 6f);
			EngineHost.Step();
		}
		EngineHost.MouseUp(x2, y2);
		EngineHost.Step();
	}

	/// <summary>Clicks the UI Button on the active object of that name.</summary>
	public static string Press(string name)
	{
		GameObject go = GameObject.Find(name);
		var button = go == null ? null : go.GetComponent<UnityEngine.UI.Button>();
		// A missing object, a missing button and a disabled button all report rather than throw.
		if (button == null || !button.enabled) return "no button " + name + "\n";
		button.onClick.Invoke();
		EngineHost.Step();
		return string.Empty;
	}

	/// <summary>
	/// Math.Round rounds halves to even, so 2.5 prints as 2.
	/// </summary>
	static string R(float f) { return Math.Round(f).ToString(CultureInfo.InvariantCulture); }

	public static string Screen()
	{
		var sb = new StringBuilder();
		sb.Append("scene ").Append(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name).Append('\n');
		foreach (GuiRecord g in EngineHost.Gui)
			sb.Append("gui ").Append(g.kind).Append(' ').Append(R(g.rect.x)).Append(' ').Append(R(g.rect.y)).Append(' ')
				.Append(R(g.rect.width)).Append(' ').Append(R(g.rect.height)).Append(' ').Append(g.art)
				.Append(" \"").Append(g.text.Replace("\n", "\\n")).Append("\"\n");
		foreach (GameObject go in EngineHost.Objects.Where(o => o.activeInHierarchy).ToList())
		{
			var text = go.GetComponent<UnityEngine.UI.Text>();
			if (text != null && text.enabled) sb.Append("ui text ").Append(go.name).Append(" \"").Append(text.text.Replace("\n", "\\n")).Append("\"\n");
			var button = go.GetComponent<UnityEngine.UI.Button>();
			if (button != null && button.enabled) sb.Append("ui button ").Append(go.name).Append('\n');
			var sprite = go.GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.enabled && Camera.main != null)
			{
				Bounds b = sprite.bounds;
				Vector3 min = Camera.main.WorldToScreenPoint(b.min), max = Camera.main.WorldToScreenPoint(b.max);
				// Screen y grows upward, so subtracting the top edge from the screen height gives
				// a top-left y; with height 600 and max.y 450 it prints 150.
				sb.Append("sprite ").Append(go.name).Append(' ').Append(R(min.x)).Append(' ').Append(R(UnityEngine.Screen.height - max.y))
					.Append(' ').Append(R(max.x - min.x)).Append(' ').Append(R(max.y - min.y)).Append('\n');
			}
		}
		return sb.ToString();
	}
}
