// Stand-in for the Unity engine's drawing, animation and sound (not rebuilt): nothing is drawn or
// heard; textures, materials, GUI elements, animations and audio sources keep their values so the
// host can show them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Player")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public class Texture : Object { }
	/// <summary>
	/// Width and height are dropped in this stub, while Unity's Texture2D keeps them as its size.
	/// </summary>
	public class Texture2D : Texture { public Texture2D(int width, int height) { } }
	public class AudioClip : Object { }
	public class Font : Object { }
	public class GUISkin : Object { }
	/// <summary>
	/// Gives a new shader for any name, whereas Unity returns null when no shader has that name.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }

	public class Material : Object
	{
		internal Dictionary<string, object> values = new Dictionary<string, object>();
		public Shader shader;
		public Material() { }
		public Material(Material source) { name = source.name; shader = source.shader; values = new Dictionary<string, object>(source.values); }
		public Color color { get { return values.TryGetValue("_Color", out object c) ? (Color)c : new Color(1, 1, 1); } set { values["_Color"] = value; } }
		public void SetTexture(string property, Texture texture) { values[property] = texture; }
		public Texture GetTexture(string property) { return values.TryGetValue(property, out object t) ? t as Texture : null; }
		public void SetColor(string property, Color color) { values[property] = color; }
		public void SetTextureOffset(string property, Vector2 offset) { values[property + " offset"] = offset; }
		public void SetTextureScale(string property, Vector2 scale) { values[property + " scale"] = scale; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		internal bool visible;
		internal override void CopyFrom(Component src, Func<object, object> map) { base.CopyFrom(src, map); material = new Material(material); }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		/// <summary>The pixel inset placed at the object's position, given in screen fractions.</summary>
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(pixelInset.x + p.x * Screen.width, pixelInset.y + p.y * Screen.height, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();
		public Vector2 pixelOffset;
		public Font font;
		internal override void CopyFrom(Component src, Func<object, object> map) { base.CopyFrom(src, map); material = new Material(material); }
	}

	public class TextMesh : Component { public string text = ""; }

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		internal static List<string> labels = new List<string>();
		public static void Label(Rect position, string text) { Label(position, text, null); }
		public static void Label(Rect position, string text, string style) { labels.Add(text + " at " + position); }
		/// <summary>Starts a frame's drawing.</summary>
		internal static void Reset() { labels.Clear(); matrix = new Matrix4x4(); skin = null; }
	}

	public enum QueueMode { CompleteOthers, PlayNow }
	public class AnimationState { public float speed = 1; }

	/// <summary>Plays named clips, each one second long at speed 1, one after another from a queue.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal string clip;
		float start;
		List<string> queue = new List<string>();

		public AnimationState this[string name]
		{
			get { if (!states.ContainsKey(name)) states[name] = new AnimationState(); return states[name]; }
		}
		void Advance()
		{
			while (clip != null && Time.time - start >= 1 / this[clip].speed - 1e-4f)
			{
				start += 1 / this[clip].speed;
				clip = queue.FirstOrDefault();
				if (queue.Count > 0) queue.RemoveAt(0);
			}
		}
		/// <summary>
		/// Returns true for any name, whereas Unity returns false when the animation has no clip of
		/// that name.
		/// </summary>
		public bool Play(string name) { clip = name; start = Time.time; queue.Clear(); return true; }
		public void Stop() { clip = null; queue.Clear(); }
		public void PlayQueued(string name, QueueMode mode)
		{
			Advance();
			if (mode == QueueMode.PlayNow || clip == null) { clip = name; start = Time.time; }
			else queue.Add(name);
		}
		public bool IsPlaying(string name) { Advance(); return clip == name; }
		internal override void CopyFrom(Component src, Func<object, object> map)
		{
			base.CopyFrom(src, map);
			states = states.ToDictionary(p => p.Key, p => new AnimationState { speed = p.Value.speed });
			queue = new List<string>(queue);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		/// <summary>
		/// Stays true until Stop, whereas Unity sets it false once a clip that does not loop ends.
		/// </summary>
		public bool isPlaying { get; private set; }
		/// <summary>Each clip played, with its volume.</summary>
		internal List<KeyValuePair<AudioClip, float>> played = new List<KeyValuePair<AudioClip, float>>();
		public void Play() { isPlaying = true; played.Add(new KeyValuePair<AudioClip, float>(clip, volume)); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(new KeyValuePair<AudioClip, float>(clip, volume * volumeScale)); }
		internal override void CopyFrom(Component src, Func<object, object> map)
		{
			base.CopyFrom(src, map);
			played = new List<KeyValuePair<AudioClip, float>>();
		}
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		/// <summary>
		/// Takes the first camera found, whatever its tag, whereas Unity returns the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(); } }

		/// <summary>A plain perspective projection: pixels from the bottom left, z the depth.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(Screen.width / 2f + p.x / p.z * f, Screen.height / 2f + p.y / p.z * f, p.z);
		}

		/// <summary>Sends OnBecameVisible or OnBecameInvisible when a renderer's position enters or leaves the screen.</summary>
		internal static void Visibility()
		{
			Camera cam = main;
			foreach (Renderer r in Object.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>().ToList())
			{
				if (r.Dead) continue;
				Vector3 s = cam == null ? Vector3.zero : cam.WorldToScreenPoint(r.transform.position);
				bool seen = cam != null && s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
				if (seen == r.visible) continue;
				r.visible = seen;
				foreach (MonoBehaviour b in r.gameObject.comps.OfType<MonoBehaviour>().ToList()) if (!b.Dead) b.Send(seen ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}
	}
}
