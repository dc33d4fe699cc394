// Stand-in for the game engine (UnityEngine): time, screen, input, camera, saves and the application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1366 by 768; Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1366;
		public static int height = 768;
	}

	public enum KeyCode { Escape }

	/// <summary>One mouse (button 0) and the keys the host presses; mousePosition has a bottom-left origin.</summary>
	public static class Input
	{
		static bool held, wasHeld;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; private set; }

		internal static void Set(Vector3 position, bool down) { mousePosition = position; held = down; }
		internal static void PressKey(KeyCode key) { keys.Add(key); }
		internal static void BeginFrame() { keysThisFrame.Clear(); keysThisFrame.UnionWith(keys); keys.Clear(); }
		internal static void EndFrame() { wasHeld = held; }

		/// <summary>
		/// Only button 0 is tracked, so other buttons always give false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keysThisFrame.Contains(key); }
	}

	/// <summary>An orthographic camera looking along +z; orthographicSize is half the view's height in world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				// Takes the first active object with a camera, with no tag or enabled check; Unity
				// wants an enabled camera tagged MainCamera.
				foreach (GameObject go in EngineHost.Objects)
				{
					var cam = go.GetComponent<Camera>();
					if (cam != null && !go.isAsset && go.activeInHierarchy) return cam;
				}
				return null;
			}
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			var origin = new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z);
			return new Ray(origin, new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
	}

	/// <summary>Saves kept in a file (Path), written at each change so they last from one run to the next.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string path = "playerprefs.txt";

		public static string Path
		{
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
						}
				}
				return values;
			}
		}

		static void Put(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Values) lines.Add(kv.Key + "\t" + kv.Value.Replace("\n", "\\n"));
			File.WriteAllLines(path, lines);
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			// Every value is kept as text, so any stored value that parses as an int is returned;
			// Unity keeps each type apart.
			return Values.TryGetValue(key, out v) && int.TryParse(v, out int i) ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string v;
			return Values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Put(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Put(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Put(key, value); }
	}

	public static class Application
	{
		/// <summary>The scene is loaded after the current frame.</summary>
		public static void LoadLevel(string name) { EngineHost.RequestScene(name); }

		public static void Quit()
		{
			Console.WriteLine("quit");
			EngineHost.QuitRequested = true;
		}

		/// <summary>
		/// Only prints the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("url " + url); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = EngineHost.SceneName }; }
	}
}
