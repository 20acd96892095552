// Stand-in for the Unity engine (UnityEngine) and its player: objects, components, transforms, the frame loop
// with Start and Update, scene loads, keys, the screen, stored settings, sound sources and the maths types.
// Nothing is drawn or heard. Player is not Unity's: it is what the host uses to play Unity's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public string name { get; set; }

		public override string ToString() { return name; }

		// As in Unity, a destroyed object tests false and equals null.
		public static bool operator ==(Object a, Object b) {
			bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static Object Instantiate(Object original) {
			var clone = ((GameObject)original).Clone(null);
			clone.name += "(Clone)";
			return clone;
		}

		public static void Destroy(Object o) {
			// The object is removed at once, whereas Unity delays destruction to the end of the
			// frame. A destroyed component only tests false and stays in its object's list, while
			// Unity removes it.
			if (o is GameObject g) g.Remove();
			o.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object o) {
			((o as Component)?.gameObject ?? (GameObject)o).kept = true;
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		/// <summary>
		/// Only the flag changes. Unity would also call OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		// Calls the method of that name, public or private, on every component that has one.
		public void SendMessage(string methodName, object value = null) {
			bool heard = false;
			foreach (var c in components.ToArray()) {
				var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null) continue;
				heard = true;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!heard) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return Player.Active.FirstOrDefault(g => g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Player.Active.Where(g => g.tag == tag).ToArray(); }

		internal GameObject Clone(Transform parent) {
			var g = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localScale = transform.localScale;
			g.transform.localEulerAngles = transform.localEulerAngles;
			foreach (var c in components.Where(c => c != transform)) g.components.Add(c.CopyTo(g));
			foreach (var child in transform.children) child.gameObject.Clone(g.transform);
			return g;
		}

		internal void Remove() {
			foreach (var child in transform.children.ToArray()) child.gameObject.Remove();
			foreach (var c in components) c.destroyed = true;
			transform.parent = null;
			destroyed = true;
			scene.Remove(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal Component CopyTo(GameObject g) {
			var c = (Component)MemberwiseClone();
			c.gameObject = g;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class BoxCollider : Behaviour { }

	public class Transform : Component {
		/// <summary>
		/// These are fields, so one coordinate can be assigned directly; Unity's localPosition is a
		/// property returning a copy.
		/// </summary>
		public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				// Local values are kept as they are, whereas Unity's parent setter keeps the world
				// position.
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
			}
		}

		public Transform FindChild(string name) { return children.FirstOrDefault(t => t.gameObject.name == name); }
	}

	/// <summary>The frame loop and the scenes that the host registers.</summary>
	public static class Player {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<Func<bool>> tweens = new List<Func<bool>>();

		public static IEnumerable<GameObject> Active { get { return GameObject.scene.Where(g => g.activeInHierarchy); } }

		// Start runs once before the first Update of each active script; a tween's step says when it is done.
		public static void Frame(float deltaTime) {
			if (Application.isLoadingLevel) Application.Load();
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			// Only Start and Update are called. Awake, OnEnable and LateUpdate never run here,
			// unlike in Unity.
			var scripts = Active.SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(s => s.enabled).ToArray();
			foreach (var s in scripts.Where(s => !s.started)) {
				s.started = true;
				Call(s, "Start");
			}
			foreach (var s in scripts.Where(s => s && s.started)) Call(s, "Update");
			foreach (var step in tweens.ToArray()) if (step()) tweens.Remove(step);
			Input.down.Clear();
		}

		static void Call(MonoBehaviour s, string method) {
			if (s) s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(s, null);
		}

		// A prefab: kept out of the scene until it is instantiated.
		public static void Asset(GameObject g) {
			GameObject.scene.Remove(g);
			foreach (var child in g.transform.children) Asset(child.gameObject);
		}
	}

	public static class Application {
		public static string loadedLevelName;
		private static string levelToLoad;
		public static bool isLoadingLevel { get { return levelToLoad != null; } }

		// As in Unity, the load completes at the start of the next frame.
		public static void LoadLevel(string name) {
			if (Player.scenes.ContainsKey(name)) levelToLoad = name;
			else Debug.LogError("Level '" + name + "' couldn't be loaded");
		}

		// Destroys all that DontDestroyOnLoad did not keep and builds the scene registered under that name.
		internal static void Load() {
			foreach (var g in GameObject.scene.Where(g => g.transform.parent == null && !g.kept).ToArray()) g.Remove();
			loadedLevelName = levelToLoad;
			levelToLoad = null;
			Player.scenes[loadedLevelName]();
		}
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public enum KeyCode { Escape = 27, A = 97 }

	public static class Input {
		public static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Screen {
		public static int width = 640, height = 960;
	}

	/// <summary>The device's stored settings, kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public class AudioClip : Object { }

	/// <summary>A sound source: it logs what it plays instead of sounding it.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Debug.Log("audio: play " + clip + (loop ? " (loop)" : ""));
		}
		public void Stop() {
			isPlaying = false;
			Debug.Log("audio: stop " + clip);
		}
		public void PlayOneShot(AudioClip c) { Debug.Log("audio: play " + c); }
		public override string ToString() { return clip + (isPlaying ? " playing" : " stopped"); }
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Clamp01(float value) { return Clamp(value, 0, 1); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float PingPong(float t, float length) {
			float r = t % (2 * length);
			return length - Math.Abs(r - length);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(d * a.x, d * a.y); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public override string ToString() { return $"({x:0.###;-0.###;0}, {y:0.###;-0.###;0})"; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Magnitude(Vector3 a) { return (float)Math.Sqrt(Dot(a, a)); }
		// A vector too short to have a direction normalizes to zero.
		public static Vector3 Normalize(Vector3 a) {
			float m = Magnitude(a);
			return m > 1e-5f ? new Vector3(a.x / m, a.y / m, a.z / m) : new Vector3();
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(d * a.x, d * a.y, d * a.z); }
		public override string ToString() { return $"({x:0.###;-0.###;0}, {y:0.###;-0.###;0}, {z:0.###;-0.###;0})"; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color yellow { get { return new Color(1, 1, 0); } }

		public static Color Lerp(Color from, Color to, float t) {
			t = Mathf.Clamp01(t);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}

		// Shown in 0-255 channels, as the host's commands take a colour.
		public override string ToString() { return $"{r * 255:0},{g * 255:0},{b * 255:0}"; }
	}
}
