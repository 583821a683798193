// Stand-in for the Unity engine's object model (not rebuilt): objects, components, messages,
// coroutines and invokes, driven one frame at a time by the Host class below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal virtual bool Dead { get { return destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.Dead, bn = (object)b == null || b.Dead;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && Dead; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		/// <summary>
		/// Only a GameObject can be cloned here: a component passed in fails the cast. Unity also
		/// accepts a component and clones its whole GameObject.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Clone((GameObject)original); }
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t)
		{
			if ((object)obj != null) Host.destroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.kept = true;
		}
		/// <summary>Every live, active scene object's component of the type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return Host.Scene().SelectMany(g => g.comps).Where(c => type.IsInstanceOfType(c) && !c.Dead).ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> comps = new List<Component>();
		internal bool _active = true, prefab, kept;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}
		internal bool Live { get { return !destroyed && !prefab && !Host.loading; } }

		public bool active
		{
			get { return _active; }
			set
			{
				if (_active == value) return;
				_active = value;
				if (!Live) return;
				foreach (MonoBehaviour b in comps.OfType<MonoBehaviour>().ToList())
				{
					if (value) b.Wake();
					else { if (b.enabled) b.Send("OnDisable"); b.routines.Clear(); }
				}
			}
		}
		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform c in transform.children.ToList()) c.gameObject.SetActiveRecursively(state);
		}

		public Component GetComponent(Type type) { return comps.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(new T()); }
		internal Component AddComponent(Component c)
		{
			c.gameObject = this;
			comps.Add(c);
			// While a scene builder runs, a new script gets no Awake until the load ends. In
			// Unity, AddComponent sends Awake at once.
			if (c is MonoBehaviour b && Live && _active) b.Wake();
			return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public static GameObject Find(string name) { return Host.Scene().FirstOrDefault(g => g.name == name); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Scene().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal override bool Dead { get { return destroyed || gameObject == null; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		/// <summary>Instantiate's copy: every field of a built-in component, remapped into the clone.</summary>
		internal virtual void CopyFrom(Component src, Func<object, object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(this, map(f.GetValue(src)));
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour b && gameObject.Live && gameObject._active)
				{
					if (!value) b.Send("OnDisable");
					else if (b.awoken) b.Send("OnEnable");
					else b.Wake();
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Routine> routines = new List<Routine>();
		internal List<Routine> invokes = new List<Routine>();

		internal override void CopyFrom(Component src, Func<object, object> map)
		{
			enabled = ((Behaviour)src).enabled;
			foreach (FieldInfo f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.DeclaringType.Assembly != typeof(Object).Assembly) f.SetValue(this, map(f.GetValue(src)));
		}
		internal void Wake()
		{
			if (!awoken) { awoken = true; Send("Awake"); }
			if (enabled && !Dead && gameObject._active) Send("OnEnable");
		}
		internal object Send(string message, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length != args.Length) return null;
			try { return m.Invoke(this, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); return null; }
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { body = routine };
			routines.Add(r);
			r.Step(this);
			return null;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Send(methodName)); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine((IEnumerator)Send(methodName, value)); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Routine { method = methodName, wait = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
	}

	public class Coroutine { }
	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

	/// <summary>A running coroutine, or an Invoke when method is set.</summary>
	internal class Routine
	{
		internal IEnumerator body;
		internal string method;
		internal float wait, rate;
		internal int frame = -1;
		internal bool Due { get { return Time.time >= wait - 1e-4f && frame != Host.frame; } }

		/// <summary>Runs the coroutine to its next yield; false once it has ended.</summary>
		internal bool Step(MonoBehaviour owner)
		{
			frame = Host.frame;
			if (body == null || !body.MoveNext()) { owner.routines.Remove(this); return false; }
			// Any value other than WaitForSeconds, including a nested coroutine, resumes on the
			// next frame. Unity waits for a yielded coroutine to finish, while here StartCoroutine
			// returns null.
			wait = body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			return true;
		}
	}

	/// <summary>
	/// The host's side of the engine: the frame loop, the scene registry, the prefab mark and the
	/// setters of input, screen and the PlayerPrefs path.
	/// </summary>
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
		internal static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static bool loading;
		internal static int frame, pendingLevel = -1;
		/// <summary>Receives what the host is told: a scene load, an opened link, a keyboard, quitting.</summary>
		public static Action<string> Report = s => { };

		internal static IEnumerable<GameObject> Scene() { return objects.Where(g => !g.destroyed && !g.prefab && g._active).ToList(); }

		public static void RegisterScene(int level, Action builder) { scenes[level] = builder; }
		public static void MarkPrefab(GameObject go)
		{
			go.prefab = true;
			foreach (Transform c in go.transform.children) MarkPrefab(c.gameObject);
		}
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetPrefsPath(string path) { PlayerPrefs.Load(path); }
		public static void SetMouseUp() { Input.mouseUp = true; }
		public static void SetTouch(TouchPhase phase, Vector2 position)
		{
			Input.touches = new[] { new Touch { phase = phase, position = position } };
			Input.mousePosition = position;
		}
		public static void SetKey(KeyCode key, bool held)
		{
			if (held) Input.held.Add(key);
			else { Input.held.Remove(key); Input.released.Add(key); }
		}
		public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }
		public static void CloseKeyboard(string text) { TouchScreenKeyboard.Close(text); }

		/// <summary>Clears the engine's state: no objects, time at zero, no input.</summary>
		public static void Reset()
		{
			objects.Clear(); destroys.Clear(); scenes.Clear();
			loading = false; frame = 0; pendingLevel = -1;
			Time.time = Time.deltaTime = 0; Time.timeScale = 1;
			Input.Clear(); Input.held.Clear(); Input.acceleration = Vector3.zero; Input.mousePosition = Vector3.zero;
			Physics.Reset(); GUI.Reset(); AudioListener.pause = false; AudioListener.volume = 1;
			Application.loadedLevel = 0; TouchScreenKeyboard.current = null; Random.seed = 0;
			Report = s => { };
		}

		/// <summary>One frame of dt seconds: physics, Start, Update, coroutines and invokes, visibility, OnGUI, destroys, a level load.</summary>
		public static void Frame(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Physics.Step();
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all) if (Runs(b) && !b.started) { b.started = true; if (b.Send("Start") is IEnumerator e) b.StartCoroutine(e); }
			// Only Start, Update and one OnGUI call are sent each frame. Unity also sends
			// LateUpdate and FixedUpdate, and may call OnGUI more than once per frame.
			foreach (MonoBehaviour b in all) if (Runs(b) && b.started) b.Send("Update");
			foreach (MonoBehaviour b in all)
			{
				if (b.Dead) continue;
				foreach (Routine r in b.routines.ToList()) if (r.Due && b.routines.Contains(r) && !b.Dead && b.gameObject._active) r.Step(b);
				foreach (Routine i in b.invokes.ToList())
					while (i.Due && !b.Dead && b.invokes.Contains(i))
					{
						if (i.rate > 0) i.wait += i.rate; else b.invokes.Remove(i);
						if (b.gameObject._active) b.Send(i.method);
					}
			}
			Camera.Visibility();
			GUI.Reset();
			foreach (MonoBehaviour b in Behaviours()) if (Runs(b) && b.started) b.Send("OnGUI");
			foreach (var d in destroys.Where(d => d.Key <= Time.time + 1e-4f).ToList()) { destroys.Remove(d); Kill(d.Value); }
			if (pendingLevel >= 0) Load();
			Input.Clear();
		}

		static List<MonoBehaviour> Behaviours() { return Scene().SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList(); }
		static bool Runs(MonoBehaviour b) { return !b.Dead && b.enabled && b.gameObject._active; }

		static void Kill(Object o)
		{
			if (o is GameObject g)
			{
				g.destroyed = true;
				foreach (Transform c in g.transform.children.ToList()) Kill(c.gameObject);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o != null) ((Component)o).destroyed = true;
		}

		static void Load()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject g in objects.Where(g => !g.transform.root.gameObject.kept).ToList()) Kill(g);
			destroys.Clear();
			Physics.Reset();
			Application.loadedLevel = level;
			Report("scene " + level + " loaded");
			List<GameObject> before = objects.ToList();
			loading = true;
			scenes[level]();
			loading = false;
			WakeAll(objects.Except(before).Where(g => !g.prefab));
		}

		static void WakeAll(IEnumerable<GameObject> made)
		{
			List<MonoBehaviour> bs = made.Where(g => g._active).SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in bs) if (!b.awoken) { b.awoken = true; b.Send("Awake"); }
			foreach (MonoBehaviour b in bs) if (b.enabled && !b.Dead) b.Send("OnEnable");
		}

		/// <summary>Instantiate: the whole hierarchy, references into it pointing at the copy.</summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject root = CloneTree(original, null, map);
			root.name = original.name + "(Clone)";
			Func<object, object> remap = null;
			remap = v =>
			{
				if (v != null && map.TryGetValue(v, out object m)) return m;
				if (v is Array a && (a is GameObject[] || a is Component[]))
				{
					Array copy = (Array)a.Clone();
					for (int i = 0; i < copy.Length; i++) copy.SetValue(remap(copy.GetValue(i)), i);
					return copy;
				}
				return v;
			};
			foreach (var p in map.ToList()) if (p.Key is Component c && !(c is Transform)) ((Component)p.Value).CopyFrom(c, remap);
			WakeAll(map.Values.OfType<GameObject>().ToList());
			return root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, _active = src._active };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localEulerAngles = src.transform.localEulerAngles;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.comps.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = g;
				g.comps.Add(copy);
				map[c] = copy;
			}
			foreach (Transform ch in src.transform.children) CloneTree(ch.gameObject, g.transform, map);
			return g;
		}
	}
}
