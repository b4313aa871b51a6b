// Stand-in for the Unity engine's player loop, which cannot be had here: it keeps the scene, runs
// frames (Awake, Start, Update, Invoke, coroutines, movement, triggers, Destroy, scene loading) and
// holds the few hooks the example and the tests use: Register, Load, Frame, Run, Prefab, Send,
// PrefsFile and Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer { public MonoBehaviour owner; public string method; public float due, repeat; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public float due; public int frame; }

		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<Timer> timers = new List<Timer> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)> ();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action> ();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static readonly Dictionary<UI.Button, (MonoBehaviour script, string method)> wires = new Dictionary<UI.Button, (MonoBehaviour, string)> ();
		static int frame;
		internal static int? pendingLevel;

		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;
		/// <summary>The file PlayerPrefs are kept in; null keeps them in memory only.</summary>
		public static string PrefsFile;

		/// <summary>A clean start: no scene, no prefs, no time passed, no prefs file.</summary>
		public static void Reset ()
		{
			foreach (GameObject g in scene.ToList ())
				Remove (g);
			timers.Clear ();
			routines.Clear ();
			destroys.Clear ();
			touching.Clear ();
			wires.Clear ();
			builders.Clear ();
			PlayerPrefs.values.Clear ();
			PrefsFile = null;
			pendingLevel = null;
			quit = false;
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Application.loadedLevel = 0;
		}

		public static void UsePrefsFile (string path)
		{
			PrefsFile = path;
			PlayerPrefs.Load (path);
		}

		public static void Register (int level, Action build) { builders [level] = build; }

		/// <summary>What a click on the button runs, as the scene wires it: that method of that script.</summary>
		public static void Wire (UI.Button button, MonoBehaviour script, string method) { wires [button] = (script, method); }

		/// <summary>Keeps the object out of the scene: never found, started or updated, only copied.</summary>
		public static GameObject Prefab (GameObject go)
		{
			scene.Remove (go);
			return go;
		}

		/// <summary>Every scene object not kept by DontDestroyOnLoad goes, and scene n is built.</summary>
		public static void Load (int level)
		{
			pendingLevel = null;
			foreach (GameObject g in scene.Where (g => !g.kept).ToList ())
				Remove (g);
			touching.Clear ();
			Application.loadedLevel = level;
			builders [level] ();
			foreach (GameObject g in scene.ToList ())
				Awaken (g);
		}

		internal static IEnumerable<GameObject> Live () { return scene.Where (g => g.activeInHierarchy); }

		static IEnumerable<T> LiveComponents<T> () { return Live ().ToList ().SelectMany (g => g.components.OfType<T> ().ToList ()); }

		internal static void Awaken (GameObject g)
		{
			if (g.activeInHierarchy)
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().Where (b => !b.awoken).ToList ()) {
					b.awoken = true;
					Call (b, "Awake");
				}
		}

		public static void Run (float seconds, float dt = 0.02f)
		{
			for (int i = (int)Math.Round (seconds / dt); i > 0 && !quit; i--)
				Frame (dt);
		}

		public static void Frame (float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (GameObject g in Live ().ToList ())
				Awaken (g);
			List<MonoBehaviour> behaviours = LiveComponents<MonoBehaviour> ().Where (b => b.enabled).ToList ();
			foreach (MonoBehaviour b in behaviours.Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (MonoBehaviour b in behaviours.Where (b => b.gameObject.activeInHierarchy && b.enabled))
				Call (b, "Update");
			foreach (Timer t in timers.Where (t => t.due <= Time.time).OrderBy (t => t.due).ToList ()) {
				if (t.owner.destroyed || !timers.Contains (t))
					continue;
				if (t.repeat < 0f)
					timers.Remove (t);
				else
					t.due += t.repeat;
				if (Method (t.owner.GetType (), t.method) == null)
					Console.WriteLine ("Trying to Invoke method: " + t.owner.GetType ().Name + "." + t.method + " couldn't be called.");
				else
					Call (t.owner, t.method);
			}
			foreach (Routine r in routines.Where (r => r.frame < frame && !(r.wait is WaitForEndOfFrame) && r.due <= Time.time).ToList ())
				Step (r);
			Move ();
			foreach (Routine r in routines.Where (r => r.wait is WaitForEndOfFrame).ToList ())
				Step (r);
			foreach (var d in destroys.Where (d => d.due <= Time.time).ToList ()) {
				destroys.Remove (d);
				if (d.obj is GameObject g)
					Remove (g);
				else if (d.obj is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove (c);
				}
			}
			if (pendingLevel.HasValue)
				Load (pendingLevel.Value);
		}

		static void Move ()
		{
			foreach (NavMeshAgent a in LiveComponents<NavMeshAgent> ().Where (a => a.enabled && a.hasPath && !a.isStopped))
				a.transform.position = Vector3.MoveTowards (a.transform.position, a.destination, a.speed * Time.deltaTime);
			foreach (Rigidbody b in LiveComponents<Rigidbody> ().Where (b => !b.isKinematic))
				b.transform.position = b.transform.position + b.velocity * Time.deltaTime;
			List<Collider> cs = LiveComponents<Collider> ().ToList ();
			touching.RemoveWhere (p => !cs.Contains (p.Item1) || !cs.Contains (p.Item2) || !Touch (p.Item1, p.Item2));
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
					if (cs [i].gameObject != cs [j].gameObject && Touch (cs [i], cs [j]) && touching.Add ((cs [i], cs [j]))) {
						Enter (cs [i], cs [j]);
						Enter (cs [j], cs [i]);
					}
		}

		static bool Touch (Collider a, Collider b) { return Vector3.Distance (a.transform.position, b.transform.position) < a.radius + b.radius; }

		static void Enter (Collider self, Collider other)
		{
			bool trigger = self.isTrigger || other.isTrigger;
			foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour> ().ToList ())
				if (trigger)
					Call (b, "OnTriggerEnter", other);
				else
					Call (b, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
		}

		// Runs a coroutine to its next yield and notes what it waits for.
		internal static void Step (Routine r)
		{
			routines.Remove (r);
			if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
				return;
			try {
				if (!r.body.MoveNext ())
					return;
			} catch (Exception e) {
				Console.Error.WriteLine (e);
				return;
			}
			r.wait = r.body.Current;
			r.frame = frame;
			r.due = r.wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
			routines.Add (r);
		}

		static void Remove (GameObject g)
		{
			if (g.destroyed)
				return;
			foreach (GameObject child in scene.Where (c => c.transform.parent == g.transform).ToList ())
				Remove (child);
			g.destroyed = true;
			g.components.ForEach (c => c.destroyed = true);
			scene.Remove (g);
			timers.RemoveAll (t => ReferenceEquals (t.owner.gameObject, g));
			routines.RemoveAll (r => ReferenceEquals (r.owner.gameObject, g));
		}

		static MethodInfo Method (Type type, string name, params Type[] args)
		{
			return type.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
		}

		static void Call (object target, string name, params object[] args)
		{
			MethodInfo m = Method (target.GetType (), name, args.Select (a => a.GetType ()).ToArray ());
			if (m == null)
				return;
			try {
				m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (target.GetType ().Name + "." + name + ": " + e.InnerException);
			}
		}

		/// <summary>A click: calls the method on the scripts of the active object so named, the
		/// argument converted to the method's parameter type; on a wired button, the method wired to it.
		/// A disabled button takes no click. Returns false when nothing answers.</summary>
		public static bool Send (string objectName, string method, string arg = null)
		{
			GameObject g = GameObject.Find (objectName);
			UI.Button button = g ? g.GetComponent<UI.Button> () : null;
			if (!g || button && !(button.enabled && button.interactable))
				return false;
			bool answered = false;
			IEnumerable<MonoBehaviour> scripts = g.components.OfType<MonoBehaviour> ().ToList ();
			if (button && wires.TryGetValue (button, out var wire))
				scripts = wire.method == method ? new[] { wire.script } : new MonoBehaviour[0];
			foreach (MonoBehaviour b in scripts) {
				MethodInfo m = b.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == (arg == null ? 0 : 1));
				if (m == null)
					continue;
				answered = true;
				object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType (arg, m.GetParameters () [0].ParameterType, CultureInfo.InvariantCulture) };
				Call (b, method, args);
			}
			return answered;
		}
	}
}
