// Stand-in for the Unity engine (namespace UnityEngine), which cannot be had here: the scene
// objects, components, math, time, PlayerPrefs and Application calls that the game's scripts use.
// Engine.cs runs the frames; only the members the scripts call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool alive (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static implicit operator bool (Object o) { return alive (o); }
		public static bool operator == (Object a, Object b) { return alive (a) && alive (b) ? ReferenceEquals (a, b) : !alive (a) && !alive (b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		// Copies the object with its components into the scene; a field that pointed at the
		// original or one of its components points at the copy.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject (src.name + "(Clone)") { tag = src.tag, active = src.active };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			var map = new Dictionary<object, object> { { src, copy }, { src.transform, copy.transform } };
			foreach (Component c in src.components.Where (c => !(c is Transform))) {
				Component k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				if (k is MonoBehaviour m)
					m.awoken = m.started = false;
				copy.components.Add (k);
				map [c] = k;
			}
			foreach (Component k in copy.components)
				for (Type t = k.GetType (); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
						object v = f.GetValue (k);
						if (v != null && map.TryGetValue (v, out object to))
							f.SetValue (k, to);
					}
			Engine.Awaken (copy);
			return original is GameObject ? copy : (Object)map [original];
		}

		public static void Destroy (Object obj, float t = 0f) { Engine.destroys.Add ((obj, Time.time + t)); }

		public static void DontDestroyOnLoad (Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			return Engine.Live ().SelectMany (g => g.components).Where (type.IsInstanceOfType).ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, kept;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public bool activeInHierarchy { get { return active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// In this stub, activating an object only sets the flag, and its Awake waits for the next
		/// Engine frame. Unity runs Awake and OnEnable at once when an object first becomes active.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component, new()
		{
			// This stub calls no Awake here; Engine.Load or the next frame does. Unity calls Awake
			// during AddComponent on an active object.
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default(T);
		}

		/// <summary>
		/// In this stub, only an exact name matches. Unity also accepts a hierarchy path separated
		/// by slashes.
		/// </summary>
		public static GameObject Find (string name) { return Engine.Live ().FirstOrDefault (g => g.name == name); }
		/// <summary>
		/// In this stub, a tag that is not defined gives null, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.Live ().FirstOrDefault (g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.Live ().Where (g => g.tag == tag).ToArray (); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// In this stub, a child's position is its own world position and does not follow the
		/// parent. In Unity, moving a parent moves its children.
		/// </summary>
		public Transform parent;
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt (Transform target)
		{
			Vector3 d = target ? target.position - position : new Vector3 ();
			if (d.magnitude > 0f)
				rotation = Quaternion.LookRotation (d);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { Engine.timers.Add (new Engine.Timer { owner = this, method = methodName, due = Time.time + time, repeat = -1f }); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.timers.Add (new Engine.Timer { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate }); }
		public void StartCoroutine (IEnumerator routine) { Engine.Step (new Engine.Routine { owner = this, body = routine }); }
		public static void print (object message) { Console.WriteLine (message); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float d = Distance (current, target);
			return d <= maxDistanceDelta || d == 0f ? target : current + (target - current) * (maxDistanceDelta / d);
		}

		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	public struct Quaternion
	{
		internal System.Numerics.Quaternion q;
		public static Quaternion identity { get { return new Quaternion { q = System.Numerics.Quaternion.Identity }; } }

		public static Quaternion LookRotation (Vector3 forward)
		{
			float yaw = (float)Math.Atan2 (forward.x, forward.z), pitch = -(float)Math.Asin (forward.y / forward.magnitude);
			return new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll (yaw, pitch, 0f) };
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { q = System.Numerics.Quaternion.Normalize (System.Numerics.Quaternion.Slerp (a.q, b.q, Math.Clamp (t, 0f, 1f))) };
		}

		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = 2f * (float)Math.Acos (Math.Min (Math.Abs (System.Numerics.Quaternion.Dot (from.q, to.q)), 1f)) * 57.29578f;
			return angle == 0f ? to : Slerp (from, to, maxDegreesDelta / angle);
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point)
		{
			var v = System.Numerics.Vector3.Transform (new System.Numerics.Vector3 (point.x, point.y, point.z), rotation.q);
			return new Vector3 (v.X, v.Y, v.Z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1f, 1f, 1f); } }
		public static Color green { get { return new Color (0f, 1f, 0f); } }
		public override string ToString () { return this.Equals (white) ? "white" : this.Equals (green) ? "green" : string.Format (CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random ();
		public static float Range (float min, float max) { return min + (max - min) * (float)source.NextDouble (); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel (int index) { Engine.pendingLevel = index; }
		public static void Quit () { Engine.quit = true; }
		public static void OpenURL (string url) { Console.WriteLine ("OpenURL: " + url); }
	}

	// Ints and floats by key, as the engine keeps them: a key read as the other type gives the
	// default. Engine.PrefsFile, when set, is where Save writes them.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static void SetFloat (string key, float value) { values [key] = value; }
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0f) { return values.TryGetValue (key, out object v) && v is float f ? f : defaultValue; }

		public static void Save ()
		{
			if (Engine.PrefsFile != null)
				File.WriteAllLines (Engine.PrefsFile, values.Select (p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString (p.Value, CultureInfo.InvariantCulture)));
		}

		internal static void Load (string path)
		{
			values.Clear ();
			if (File.Exists (path))
				foreach (string[] p in File.ReadAllLines (path).Select (l => l.Split ('\t')).Where (p => p.Length == 3))
					values [p [0]] = p [1] == "int" ? (object)int.Parse (p [2], CultureInfo.InvariantCulture) : float.Parse (p [2], CultureInfo.InvariantCulture);
		}
	}

	public class Sprite : Object
	{
		public Sprite (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// In this stub, isPlaying becomes true and stays true, and no sound plays. In Unity, it
		/// turns false when the clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class Animation : Behaviour
	{
		string clip;
		/// <summary>
		/// In this stub, any name is accepted, true is returned, and the clip counts as playing
		/// until another one starts. Unity returns false for a clip the Animation does not have.
		/// </summary>
		public bool Play (string animation) { clip = animation; return true; }
		public bool IsPlaying (string animation) { return clip == animation; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	// A sphere: two colliders touch when their centres are closer than their radii added up.
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class LineRenderer : Behaviour
	{
	}

	public struct Ray
	{
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame
	{
	}

	// Java calls are printed, not made: a run shows what the game asked Android to do.
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject (string className, params object[] args) { this.className = className; }

		protected T Answer<T> (string call, object[] args)
		{
			Console.WriteLine ("java: " + className + "." + call + (args == null ? "" : "(" + string.Join (", ", args) + ")"));
			return typeof(T) == typeof(string) ? (T)(object)(className + "." + call) : (T)(object)new AndroidJavaObject (className + "." + call);
		}

		public T Call<T> (string methodName, params object[] args) { return Answer<T> (methodName, args); }
		public void Call (string methodName, params object[] args) { Answer<AndroidJavaObject> (methodName, args); }
		public override string ToString () { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
		public T GetStatic<T> (string fieldName) { return Answer<T> (fieldName, null); }
		public T CallStatic<T> (string methodName, params object[] args) { return Answer<T> (methodName, args); }
	}
}

namespace UnityEngine.AI
{
	// Walks straight toward its destination at its speed unless stopped.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool isStopped;
		internal bool hasPath;
		Vector3 target;
		public Vector3 destination { get { return target; } set { target = value; hasPath = true; } }
		public void Stop () { isStopped = true; }
		public void Resume () { isStopped = false; }
	}
}
