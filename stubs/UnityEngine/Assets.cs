// Stand-in for the game engine (UnityEngine): assets loaded from Resources/, renderers, audio and
// animation. Nothing is drawn or heard; the state the game reads back is kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public void Apply() { }
	}

	public class Sprite : Object { }

	public class Font : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	/// <summary>Loads Resources/&lt;path&gt;.png, .wav or .ttf beside the program; a missing asset gives null.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			Object asset;
			if (cache.TryGetValue(key, out asset)) return asset;
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = System.IO.Path.GetFileName(path);
			if (File.Exists(file + ".png") && type != typeof(AudioClip) && type != typeof(Font))
			{
				byte[] png = File.ReadAllBytes(file + ".png");
				// Width and height are read from the PNG header at bytes 16 and 20; the pixels
				// stay zero, unlike Unity, which decodes the image.
				var tex = new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = name };
				asset = type == typeof(Sprite) ? new Sprite { name = name } : (Object)tex;
			}
			else if (File.Exists(file + ".wav") && (type == typeof(Object) || type == typeof(AudioClip)))
				asset = new AudioClip { name = name };
			else if (File.Exists(file + ".ttf") && (type == typeof(Object) || type == typeof(Font)))
				asset = new Font { name = name };
			cache[key] = asset;
			return asset;
		}

		static int BigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
	}

	/// <summary>A sprite's bounds are one world unit square times the transform's scale.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public Bounds bounds { get { return new Bounds(transform.position, new Vector3(transform.localScale.x, transform.localScale.y, 0)); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		/// <summary>
		/// Plays nothing; Unity makes a temporary object that plays the clip.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
	}

	public class AnimationState
	{
		public string name;
		public int layer;
		public float speed = 1f;
	}

	/// <summary>Named states (made on first use) and the one that plays.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				if (s == null) states.Add(s = new AnimationState { name = name });
				return s;
			}
		}

		public bool Play(string name)
		{
			playing = this[name].name;
			// Returns true for any name and makes a state for it; Unity returns false when no clip
			// can be played.
			return true;
		}

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}
}
