using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program's scenes on a save of the test's own, and drives them with the typed commands.</summary>
public static class Game
{
	static bool registered;

	/// <summary>A fresh save file, with the given keys already stored, then the scene loaded.</summary>
	public static void Start(string scene, params (string key, object value)[] save)
	{
		PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid().ToString("N") + ".txt");
		foreach (var (key, value) in save)
		{
			if (value is int) PlayerPrefs.SetInt(key, (int)value);
			else if (value is float) PlayerPrefs.SetFloat(key, (float)value);
			else PlayerPrefs.SetString(key, (string)value);
		}
		UnityEngine.Random.InitState(7);
		if (!registered) Scenes.Register();
		registered = true;
		EngineHost.Errors.Clear();
		EngineHost.QuitRequested = false;
		EngineHost.LoadScene(scene);
		EngineHost.Step();
	}

	/// <summary>Runs the scene again on the same save, as the next start of the program would.</summary>
	public static void Restart(string scene)
	{
		EngineHost.LoadScene(scene);
		EngineHost.Step();
	}

	public static string Do(string command) { return Commands.Run(command); }

	public static string Screen() { return Commands.Run("screen"); }

	/// <summary>The first GUI control drawn with that art in the last frame.</summary>
	public static GuiRecord Control(string art)
	{
		return EngineHost.Gui.First(g => g.art == art);
	}

	public static bool Shows(string art) { return EngineHost.Gui.Any(g => g.art == art); }

	/// <summary>Taps the middle of the control drawn with that art.</summary>
	public static void TapControl(string art)
	{
		Rect r = Control(art).rect;
		Commands.Tap(r.x + r.width / 2, r.y + r.height / 2);
	}

	public static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>What the program prints while act runs.</summary>
	public static string Printed(System.Action act)
	{
		TextWriter old = System.Console.Out;
		var sw = new StringWriter();
		System.Console.SetOut(sw);
		try { act(); }
		finally { System.Console.SetOut(old); }
		return sw.ToString();
	}

	public static void NoErrors() { Assert.Empty(EngineHost.Errors); }
}
