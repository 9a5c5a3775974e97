// Stand-in for the Unity engine's player loop: scenes, frames, coroutines, physics and triggers.
// These host members are what the start (example/) calls to register scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static string pendingScene;
		static int frame;

		/// <summary>What the last frame's OnGUI calls drew.</summary>
		public static readonly List<string> Drawn = new List<string>();
		public static string PrefsFile => Environment.GetEnvironmentVariable("PLAYERPREFS") is string f && f != "" ? f : "playerprefs.txt";
		public static IEnumerable<GameObject> Objects => objects.ToList();

		/// <summary>One fixed step of 0.02 s game time a frame, scaled by Time.timeScale.</summary>
		internal static float Step => 0.02f * Time.timeScale;

		public static void AddScene(string name, Action build) => scenes[name] = build;

		/// <summary>Takes an object and its children out of the scene, to serve as a prefab for Instantiate.</summary>
		public static GameObject Prefab(GameObject g)
		{
			objects.Remove(g);
			foreach (Transform child in g.transform) Prefab(child.gameObject);
			return g;
		}

		/// <summary>Destroys every object, kept ones too, and clears time and input: a fresh start.</summary>
		public static void Reset()
		{
			foreach (var g in objects.ToList()) Object.Destroy(g);
			routines.Clear();
			touching.Clear();
			pendingScene = null;
			Time.time = 0;
			Time.timeScale = 1;
			Input.held.Clear();
			Input.now.Clear();
			Input.touches = new Touch[0];
			Input.acceleration = new Vector3();
		}

		/// <summary>Destroys what DontDestroyOnLoad did not keep, builds the scene, then calls Awake.</summary>
		public static void Load(string name)
		{
			pendingScene = null;
			foreach (var g in objects.ToList())
				if (!Root(g).gameObject.kept) Object.Destroy(g);
			scenes[name]();
			foreach (var g in objects.ToList()) Awaken(g);
		}

		internal static void Awaken(GameObject g)
		{
			foreach (var script in Scripts(g)) Wake(script);
			foreach (Transform child in g.transform) Awaken(child.gameObject);
		}

		static void Wake(MonoBehaviour script)
		{
			if (script.awoken) return;
			script.awoken = true;
			Call(script, "Awake");
		}

		internal static MethodInfo Method(MonoBehaviour script, string name) =>
			script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

		static IEnumerable<MonoBehaviour> Scripts(GameObject g) =>
			g && g.activeInHierarchy ? g.components.OfType<MonoBehaviour>().ToList() : Enumerable.Empty<MonoBehaviour>();

		static IEnumerable<MonoBehaviour> AllScripts() => objects.ToList().SelectMany(Scripts).ToList();

		internal static void Call(MonoBehaviour script, string method, params object[] args)
		{
			if (!script || !script.gameObject.activeInHierarchy) return;
			var m = Method(script, method);
			if (m != null) Invoke(script, m, args.Length == 0 ? null : args);
		}

		/// <summary>As Unity does, a script's exception is logged and the frame goes on.</summary>
		internal static object Invoke(MonoBehaviour script, MethodInfo method, object[] args)
		{
			try { return method.Invoke(script, args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + " in " + script.GetType().Name + "." + method.Name + ": " + e.InnerException.Message); }
			return null;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Resume((owner, routine, 0, 0));

		static void Resume((MonoBehaviour owner, IEnumerator routine, float at, int frame) r)
		{
			if (!r.routine.MoveNext()) return;
			routines.Add((r.owner, r.routine, Time.time + ((r.routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
		}

		/// <summary>One frame: Awake and Start of new scripts, FixedUpdate and physics, Update, coroutines, LateUpdate, OnGUI, then a scene load.</summary>
		public static void Frame()
		{
			frame++;
			Input.NextFrame();
			foreach (var script in AllScripts().Where(s => !s.started))
			{
				Wake(script);
				script.started = true;
				Call(script, "Start");
			}
			Time.time += Step;
			if (Time.timeScale != 0)
			{
				foreach (var script in AllScripts()) Call(script, "FixedUpdate");
				Physics(Step);
			}
			foreach (var script in AllScripts()) Call(script, "Update");
			foreach (var r in routines.ToList())
			{
				if (r.frame >= frame || r.at > Time.time) continue;
				routines.Remove(r);
				if (r.owner && r.owner.gameObject.activeInHierarchy) Resume(r);
			}
			foreach (var script in AllScripts()) Call(script, "LateUpdate");
			Drawn.Clear();
			foreach (var script in AllScripts()) Call(script, "OnGUI");
			if (pendingScene != null) Load(pendingScene);
		}

		static void Physics(float step)
		{
			foreach (var body in objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b && !b.isKinematic).ToList())
			{
				body.velocity = body.velocity * Math.Max(0, 1 - body.drag * step);
				body.transform.position = body.transform.position + body.velocity * step;
			}
			var colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Root(colliders[i]) != Root(colliders[j]) && colliders[i].Overlaps(colliders[j]))
						now.Add((colliders[i], colliders[j]));
			var before = touching;
			touching = now;
			foreach (var pair in now) Send(before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", pair);
			foreach (var pair in before.Where(p => !now.Contains(p) && p.Item1 && p.Item2)) Send("OnTriggerExit", pair);
		}

		static Transform Root(Component c) => Root(c.gameObject);

		static Transform Root(GameObject g)
		{
			var t = g.transform;
			while (t.parent != null) t = t.parent;
			return t;
		}

		static void Send(string message, (Collider a, Collider b) pair)
		{
			foreach (var script in Scripts(pair.a.gameObject)) Call(script, message, pair.b);
			foreach (var script in Scripts(pair.b.gameObject)) Call(script, message, pair.a);
		}
	}
}
