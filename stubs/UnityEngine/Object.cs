// Stand-in for the game engine (UnityEngine): objects, components, transforms and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public string name
		{
			get { return this is Component ? ((Component)this).gameObject.name : objectName; }
			set { if (this is Component) ((Component)this).gameObject.name = value; else objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static implicit operator bool(Object o) { return o != null; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		/// <summary>At the end of the frame, or after t seconds of scaled time.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (!ReferenceEquals(obj, null)) EngineHost.ScheduleDestroy(obj, Time.time + t);
		}

		internal static Object Clone(Object original)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<GameObject, GameObject>>();
			GameObject copy = CloneTree(src, null, map, pairs);
			copy.name = src.name + "(Clone)";
			foreach (var p in pairs)
				for (int i = 0; i < p.Key.components.Count; i++)
					CopyFields(p.Key.components[i], p.Value.components[i], map);
			EngineHost.OnCreated(copy);
			return original is Component ? (Object)copy.components[src.components.IndexOf((Component)original)] : copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<GameObject, GameObject>> pairs)
		{
			var go = new GameObject(src.name, false);
			go.activeSelf = src.activeSelf;
			map[src] = go;
			pairs.Add(new KeyValuePair<GameObject, GameObject>(src, go));
			foreach (Component c in src.components)
			{
				Component n = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				if (!(c is Transform)) go.Attach(n);
				map[c] = n;
			}
			go.transform.position = src.transform.position;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			if (parent != null) go.transform.parent = parent;
			foreach (Transform child in src.transform.children.ToArray())
				CloneTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		/// <summary>Public fields of game scripts, every field of the engine's own components.</summary>
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Transform) return;
			bool engine = from.GetType().Namespace != null && from.GetType().Namespace.StartsWith("UnityEngine");
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Game-script fields that are private but marked SerializeField are skipped
					// here, while Unity's Instantiate copies them; and a public field of a plain
					// class type leaves the clone sharing one instance with the original, where
					// Unity gives it its own copy of a serializable class.
					if (!engine && !f.IsPublic) continue;
					if (f.IsInitOnly || f.Name == "destroyed" || f.Name == "started" || f.Name == "awoken") continue;
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			}
		}

		static object MapValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is GUIStyle) return new GUIStyle((GUIStyle)v);
			if (v is Array)
			{
				var a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(MapValue(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				var l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) l.Add(MapValue(e, map));
				return l;
			}
			return v;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; }

		public GameObject(string name) : this(name, true) { EngineHost.OnCreated(this); }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			Attach(transform);
			EngineHost.Register(this);
		}

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) EngineHost.OnCreated(this);
		}

		public T GetComponent<T>() where T : class { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			EngineHost.OnCreated(this);
			return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>The first active object of the loaded scene with that name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.Objects)
				if (go.name == name && !go.destroyed && !go.isAsset && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : class
		{
			T found = gameObject.activeInHierarchy ? GetComponent<T>() : null;
			foreach (Transform child in transform.children)
				if (found == null) found = child.GetComponentInChildren<T>();
			return found;
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 worldPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		/// <summary>World position; moving a transform moves its children by the same offset.</summary>
		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				// Children only shift by the same offset; in Unity a parent's rotation and scale
				// also place its children, which this stub ignores.
				foreach (Transform c in children) c.position = c.position + delta;
			}
		}

		public Vector3 eulerAngles
		{
			// Angles add axis by axis here, while Unity composes parent and child rotations as
			// quaternions, so the two differ once more than one axis is turned.
			get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Moves along world axes; Unity's Translate defaults to the object's own axes, so the two
		/// agree only while the rotation is zero.
		/// </summary>
		public void Translate(Vector3 v) { position = position + v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal int guiDepth;
		public bool useGUILayout { get; set; }

		/// <summary>Calls the method of that name after a delay of scaled time.</summary>
		public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }
	}
}
