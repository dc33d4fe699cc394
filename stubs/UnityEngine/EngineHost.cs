// Stand-in for the game engine (UnityEngine): the player loop the host program drives. It runs the
// life cycle (Awake, Start, Update, OnGUI, Invoke, Destroy), loads scenes by name and feeds input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static bool building;
		static string pendingScene;

		/// <summary>Seconds of game time per frame at a time scale of 1.</summary>
		public static float FrameStep = 1f / 30f;
		public static string SceneName { get; private set; }
		public static bool QuitRequested { get; set; }
		public static readonly List<GuiRecord> Gui = new List<GuiRecord>();

		/// <summary>Exceptions thrown by the game's scripts; as in the engine, the frame goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static IEnumerable<GameObject> Objects { get { return objects.Where(go => !go.isAsset && !go.destroyed); } }

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		/// <summary>Marks an object and its children as an asset: it never runs, it is only cloned.</summary>
		public static T MakePrefab<T>(T obj) where T : Object
		{
			GameObject go = obj is Component ? ((Component)(Object)obj).gameObject : (GameObject)(Object)obj;
			go.isAsset = true;
			foreach (Transform child in go.transform) MakePrefab(child);
			return obj;
		}

		/// <summary>Destroys the old scene, runs the builder, then every Awake; Starts come before the first Update.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			Time.timeScale = 1f;
			SceneName = name;
			building = true;
			try { builders[name](); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray()) OnCreated(go);
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>Awakes the behaviours of an object that is active and was not awake yet, then its children's.</summary>
		internal static void OnCreated(GameObject go)
		{
			if (building || go.isAsset || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.awoken) continue;
				mb.awoken = true;
				Call(mb, "Awake");
			}
			foreach (Transform child in go.transform) OnCreated(child.gameObject);
		}

		static bool Runs(MonoBehaviour mb)
		{
			return mb.awoken && mb.enabled && !mb.destroyed && !mb.gameObject.destroyed && !mb.gameObject.isAsset && mb.gameObject.activeInHierarchy;
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
		}

		/// <summary>One frame: Starts, Updates, due Invokes, OnGUIs, then destroys and a requested scene load.</summary>
		public static void Step()
		{
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();

			List<MonoBehaviour> all = Behaviours().ToList();
			foreach (MonoBehaviour mb in all)
				if (Runs(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in all)
				if (Runs(mb) && mb.started) Call(mb, "Update");

			foreach (Invocation inv in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
				if (!inv.target.destroyed && !inv.target.gameObject.destroyed) Call(inv.target, inv.method);
			}

			Gui.Clear();
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in Behaviours().Where(Runs).OrderBy(b => b.guiDepth).ToList())
			{
				GUI.depth = 0;
				if (Call(mb, "OnGUI")) mb.guiDepth = GUI.depth;
			}

			foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			objects.RemoveAll(go => go.destroyed);
			invokes.RemoveAll(i => i.target.destroyed || i.target.gameObject.destroyed);
			Input.EndFrame();

			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		static void DestroyNow(Object obj)
		{
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parent != null) go.transform.parent = null;
			}
			else if (obj is Component) ((Component)obj).gameObject.components.Remove((Component)obj);
			obj.destroyed = true;
		}

		internal static void ScheduleDestroy(Object obj, float due) { destroys.Add(new KeyValuePair<Object, float>(obj, due)); }

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(i => i.target == target && i.method == method);
		}

		/// <summary>Calls a parameterless method by name, found on the most derived class that declares it.</summary>
		static bool Call(MonoBehaviour mb, string name)
		{
			Type type = mb.GetType();
			Dictionary<string, MethodInfo> cache;
			if (!methodCache.TryGetValue(type, out cache)) methodCache[type] = cache = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!cache.TryGetValue(name, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				cache[name] = m;
			}
			if (m == null) return false;
			try { m.Invoke(mb, null); }
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Console.Error.WriteLine(mb.GetType().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		/// <summary>Mouse at a GUI point (top-left origin).</summary>
		public static void MouseDown(float x, float y) { Input.Set(new Vector3(x, Screen.height - y, 0), true); }
		public static void MouseMove(float x, float y) { Input.Set(new Vector3(x, Screen.height - y, 0), Input.GetMouseButton(0)); }
		public static void MouseUp(float x, float y) { Input.Set(new Vector3(x, Screen.height - y, 0), false); }
		public static void PressKey(KeyCode key) { Input.PressKey(key); }

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += FrameStep) Step();
		}
	}

	public struct GuiRecord
	{
		public string kind, art, text;
		public Rect rect;
	}
}
