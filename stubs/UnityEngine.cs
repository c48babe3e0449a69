// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Advertisements): not Unity, only the
// members the game's scripts call, behaving as Unity does where they depend on it, and Engine, the host's side
// that registers the build list, loads scenes and runs the frames (0.02 s each).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		/// <summary>
		/// Only this conversion treats a destroyed object as missing, while == null and ?? still
		/// see it; in Unity, the overloaded == reports a destroyed object as null.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>
		/// Destroys at once, whereas Unity waits until the end of the current frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o) return;
			var c = o as Component;
			if (c != null) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
			var g = (GameObject)o;
			g.transform.parent = null;
			Kill(g);
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			Engine.All.Remove(g);
			foreach (var c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform) Kill(child.gameObject);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			var c = o as Component;
			(c != null ? c.gameObject : (GameObject)o).kept = true;
		}

		/// <summary>
		/// Copies only the source's own components after its Transform, as shallow member copies
		/// that keep each script's awoken and started flags, with no children, and ignores
		/// rotation; Unity copies the whole hierarchy and runs Awake on the copy's scripts.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			foreach (var c in source.components.Skip(1))
			{
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.All.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			var t = c as Transform;
			if (t != null && transform != null)
			{
				t.parent = transform.parent;
				foreach (Transform child in transform) child.parent = t;
				transform.parent = null;
				components.Remove(transform);
				components.Insert(0, t);
			}
			else components.Add(c);
			if (t != null) transform = t;
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public static GameObject Find(string name) { return Engine.All.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.All.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }

		public void SendMessage(string methodName, object value = null)
		{
			var receivers = GetComponents<MonoBehaviour>().Where(b => Engine.Method(b, methodName) != null).ToArray();
			if (receivers.Length == 0) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
			foreach (var b in receivers) Engine.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { }
	public class Texture : Object { }
	public class HideInInspector : Attribute { }

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Prints a line instead of playing any sound.
		/// </summary>
		public void Play() { Console.WriteLine(name + ": sound plays"); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localScale = Vector3.one, forward = new Vector3(0, 0, 1);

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

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 position
		{
			// Adds only the parent's position, whereas Unity also applies the parent's rotation
			// and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 point)
		{
			var direction = point - position;
			if (direction.magnitude > 0) forward = direction * (1 / direction.magnitude);
		}

		// Moves along its own axes: x to its right (level with the ground), y up, z forward.
		public void Translate(Vector3 v)
		{
			var right = new Vector3(forward.z, 0, -forward.x);
			if (right.magnitude > 0) right = right * (1 / right.magnitude);
			position = position + right * v.x + new Vector3(0, v.y, 0) + forward * v.z;
		}
	}

	public class RectTransform : Transform { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Engine.Call(this, methodName)); }
		public void StartCoroutine(IEnumerator routine) { if (routine != null) Engine.Step(this, routine); }
		public void Invoke(string methodName, float time) { StartCoroutine(Later(methodName, time)); }

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts a fixed 0.02 s before scaling, whereas Unity's deltaTime varies from
		/// frame to frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		// Held in memory; the host reads them here.
		public static readonly Dictionary<string, object> Saved = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return Saved.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Saved.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Saved[key] = value; }
		public static void SetString(string key, string value) { Saved[key] = value; }
		/// <summary>
		/// Does nothing here; values live only in memory, whereas Unity writes them to persistent
		/// storage.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() { Saved.Clear(); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		public static int targetFrameRate;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel;
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.pending = Engine.Scenes.FindIndex(s => s.name == name); }
		public static void LoadLevel(int index) { Engine.pending = index; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	// The host's side of the engine: what Unity's player does around the scripts.
	public static class Engine
	{
		public static readonly List<GameObject> All = new List<GameObject>();
		public static readonly List<(string name, Action layout)> Scenes = new List<(string, Action)>();
		internal static int? pending;
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double at, int frame)> waiting = new List<(MonoBehaviour, IEnumerator, double, int)>();
		static double now;
		static int frameCount;

		// A prefab: held by the host outside every scene, so Find never returns it.
		public static GameObject Prefab(string name)
		{
			var g = new GameObject(name);
			All.Remove(g);
			return g;
		}

		public static void Load(int index)
		{
			pending = null;
			if (index < 0 || index >= Scenes.Count)
			{
				Console.WriteLine("Scene " + index + " couldn't be loaded: it is not in the build list");
				return;
			}
			foreach (var g in All.ToArray()) if (!g.transform.root.gameObject.kept) Object.Destroy(g);
			Application.loadedLevel = index;
			Application.loadedLevelName = Scenes[index].name;
			Scenes[index].layout();
			Console.WriteLine("Loaded scene " + index + " " + Scenes[index].name);
			AwakeAndStart();
		}

		public static void Frame()
		{
			now += Time.deltaTime;
			frameCount++;
			AwakeAndStart();
			foreach (var b in Scripts()) if (b.started && Runs(b)) Call(b, "FixedUpdate");
			foreach (var b in Scripts()) if (b.started && Runs(b)) Call(b, "Update");
			foreach (var w in waiting.ToArray())
			{
				if (w.frame >= frameCount || now < w.at - 1e-5) continue;
				waiting.Remove(w);
				Step(w.owner, w.routine);
			}
			if (pending != null) Load(pending.Value);
		}

		static MonoBehaviour[] Scripts() { return All.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray(); }
		static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		static void AwakeAndStart()
		{
			foreach (var b in Scripts()) if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			foreach (var b in Scripts()) if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
		}

		// Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds that long in scaled time.
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner) return;
			bool more = false;
			Safe(() => more = routine.MoveNext());
			if (!more) return;
			var wait = routine.Current as WaitForSeconds;
			waiting.Add((owner, routine, now + (wait == null ? 0 : wait.seconds), frameCount));
		}

		internal static MethodInfo Method(object target, string name)
		{
			for (var t = target.GetType(); t != null; t = t.BaseType)
			{
				var m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (m != null) return m;
			}
			return null;
		}

		internal static object Call(object target, string name, object value = null)
		{
			var m = Method(target, name);
			object result = null;
			if (m != null) Safe(() => result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }));
			return result;
		}

		// A script's exception is printed and the frame goes on.
		static void Safe(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				var cause = e is TargetInvocationException ? e.InnerException : e;
				Console.WriteLine(cause.GetType().Name + ": " + cause.Message);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { public string text; }
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized;
		public static void Initialize(string gameId, bool testMode) { isInitialized = true; Console.WriteLine("Unity Ads initialized (" + gameId + ")"); }
		/// <summary>
		/// Ready as soon as Initialize has been called, and Show only prints; real Unity Ads is
		/// ready only once an ad has loaded.
		/// </summary>
		public static bool isReady() { return isInitialized; }
		public static void Show() { Console.WriteLine("Unity Ads: a video ad is shown"); }
	}
}
