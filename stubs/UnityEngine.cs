// Stands in for the Unity engine, a host that is not rebuilt: only the members that src/ and the
// host example call, plus Engine, the host's scene table and frame call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares == null and converts to false.
		static bool Dead (Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool (Object o) { return !Dead(o); }
		public static bool operator == (Object a, Object b) { return ReferenceEquals(a, b) || Dead(a) && Dead(b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object other && this == other; }
		public override int GetHashCode () { return base.GetHashCode(); }

		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).kept = true; }
		public static T FindObjectOfType<T> () { return Engine.Objects().SelectMany(g => g.components).OfType<T>().FirstOrDefault(); }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal GameObject parent;
		internal bool active = true, kept;

		public GameObject (string name, GameObject parent = null)
		{
			this.name = name;
			this.parent = parent;
			all.Add(this);
		}

		internal bool Live () { return active && (parent == null || parent.Live()); }
		internal bool Under (GameObject root) { return this == root || parent != null && parent.Under(root); }
		internal bool Keeps () { return kept || parent != null && parent.Keeps(); }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			// Awake runs when the component is added to an active object.
			if (Live())
				Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T>().FirstOrDefault(); }

		// Only objects active in the hierarchy, this one included.
		public T[] GetComponentsInChildren<T> ()
		{
			return Engine.Objects().Where(g => g.Under(this)).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		public void SetActive (bool value) { active = value; }
		public static GameObject Find (string name) { return Engine.Objects().FirstOrDefault(g => g.name == name); }

		public void SendMessage (string method)
		{
			foreach (Component c in components.ToList())
				Engine.Call(c, method);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Game time; it still runs on a disabled or inactive behaviour, not on a destroyed one.
		public void Invoke (string method, float seconds)
		{
			Engine.invokes.Add((Engine.time + seconds, this, method));
		}
	}

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider {}
	public class Camera : Behaviour {}
	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		// No sound device here: the clip's name is written instead.
		public void PlayOneShot (AudioClip clip) { Debug.Log("PlayOneShot: " + clip.name); }
	}

	public class HideInInspector : Attribute {}

	// The host's part: the build's scene table, the frame loop and the live objects.
	public static class Engine
	{
		public static (string name, Action create)[] scenes;
		internal static double time;
		internal static List<(double due, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)>();
		internal static int level, pendingLevel = -1;

		// The objects that are active in the hierarchy.
		public static List<GameObject> Objects () { return GameObject.all.Where(g => g.Live()).ToList(); }

		internal static void Call (Component c, string method)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(c, null);
		}

		// Runs one frame: the pending load, Start, Update, then the Invokes that are due.
		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			if (pendingLevel >= 0)
				Load();
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours())
				Call(b, "Update");
			// In time order; the sort is stable, so of two at once the first one asked for goes first.
			while (invokes.Any(i => i.due <= time + 1e-6))
			{
				var next = invokes.OrderBy(i => i.due).First();
				invokes.Remove(next);
				if (next.target)
					Call(next.target, next.method);
			}
		}

		// Enabled behaviours on active objects, looked up again as each one runs.
		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			foreach (MonoBehaviour b in GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
				if (b.enabled && b.gameObject.Live())
					yield return b;
		}

		static void Load ()
		{
			level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject g in GameObject.all.Where(g => !g.Keeps()).ToList())
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				GameObject.all.Remove(g);
			}
			Application.loadedLevelName = scenes[level].name;
			scenes[level].create();
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;

		// Takes effect at the start of the next frame.
		public static void LoadLevel (int index) { Engine.pendingLevel = index; }
	}

	public static class Time { public static float deltaTime; }

	// Halves round to even, as Math.Round does.
	public static class Mathf { public static float Round (float f) { return (float)Math.Round(f); } }
	public static class Debug { public static void Log (object message) { Console.WriteLine(message); } }
	public enum KeyCode { Escape }
	// There is no keyboard here.
	public static class Input { public static bool GetKey (KeyCode key) { return false; } }

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt (string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value; }
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080, sleepTimeout;
		public static bool lockCursor;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }
	public static class GUI { public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1)); }

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero = new Vector3(0, 0, 0);
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion { public float x, y, z, w; public static Quaternion identity = new Quaternion { w = 1 }; }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

		// Translation, the rotation that the quaternion gives, and scale.
		public static Matrix4x4 TRS (Vector3 p, Quaternion q, Vector3 s)
		{
			float x = q.x, y = q.y, z = q.z, w = q.w;
			return new Matrix4x4 {
				m00 = (1 - 2 * (y * y + z * z)) * s.x, m01 = 2 * (x * y - z * w) * s.y, m02 = 2 * (x * z + y * w) * s.z, m03 = p.x,
				m10 = 2 * (x * y + z * w) * s.x, m11 = (1 - 2 * (x * x + z * z)) * s.y, m12 = 2 * (y * z - x * w) * s.z, m13 = p.y,
				m20 = 2 * (x * z - y * w) * s.x, m21 = 2 * (y * z + x * w) * s.y, m22 = (1 - 2 * (x * x + y * y)) * s.z, m23 = p.z,
				m33 = 1
			};
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public int buildIndex; }
	public static class SceneManager { public static Scene GetActiveScene () { return new Scene { buildIndex = Engine.level }; } }
}
