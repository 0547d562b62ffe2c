// Stand-in for the Unity engine, not Unity itself: the frame loop, scenes and prefabs that the engine
// runs, with the calls that a host program (the example, the tests) makes in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The file that PlayerPrefs.Save writes and the first read loads.</summary>
		public static string prefsFile = "prefs.txt";
		public static List<GameObject> objects = new List<GameObject> ();
		static float realtime;
		internal static bool makingAsset;
		static List<string> sceneNames = new List<string> ();
		internal static Scene activeScene;
		internal static string pendingScene;
		static int building;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static Dictionary<string, Func<GameObject>> prefabMakers = new Dictionary<string, Func<GameObject>> ();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		static List<Routine> routines = new List<Routine> ();
		static List<Timed> timed = new List<Timed> ();
		static Thread mainThread;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wake;
		}

		class Timed
		{
			public MonoBehaviour owner;
			public float at;
			public bool real;
			public Action act;
		}

		/// <summary>Registers a scene builder; scenes take build indexes in the order they are added.</summary>
		public static void AddScene (string name, Action build)
		{
			sceneNames.Add (name);
			scenes [name] = build;
		}

		/// <summary>Registers a prefab for Resources.Load, made on its first load outside the scene.</summary>
		public static void AddPrefab (string path, Func<GameObject> make)
		{
			prefabMakers [path] = make;
		}

		internal static GameObject Prefab (string path)
		{
			GameObject prefab;
			if (!prefabs.TryGetValue (path, out prefab) && prefabMakers.ContainsKey (path)) {
				makingAsset = true;
				try {
					prefabs [path] = prefab = prefabMakers [path] ();
				} finally {
					makingAsset = false;
				}
			}
			return prefab;
		}

		/// <summary>Runs the game's RuntimeInitializeOnLoadMethod methods, then loads the first scene.</summary>
		public static void Start (string scene, Assembly game)
		{
			mainThread = Thread.CurrentThread;
			foreach (var method in game.GetTypes ().SelectMany (t => t.GetMethods (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))) {
				if (method.IsDefined (typeof (RuntimeInitializeOnLoadMethodAttribute), false)) {
					method.Invoke (null, null);
				}
			}
			Load (scene);
		}

		static void Load (string scene)
		{
			pendingScene = null;
			foreach (var o in objects.ToList ()) {
				var root = o.transform;
				while (root.parent != null) {
					root = root.parent;
				}
				if (!root.gameObject.kept) {
					DestroyNow (o);
				}
			}
			activeScene = new Scene { name = scene, buildIndex = sceneNames.IndexOf (scene) };
			Build (scenes [scene]);
			foreach (var o in objects.Where (o => o.transform.parent == null).ToList ()) {
				AwakeTree (o);
			}
		}

		static void Build (Action make)
		{
			building++;
			try {
				make ();
			} finally {
				building--;
			}
		}

		internal static void Attach (GameObject owner, Component component)
		{
			component.gameObject = owner;
			owner.components.Add (component);
			AwakeTree (owner);
		}

		/// <summary>Awakes the behaviours of an active object and its active children, once each.</summary>
		internal static void AwakeTree (GameObject root)
		{
			if (building > 0 || !root.activeInHierarchy) {
				return;
			}
			foreach (var behaviour in root.components.OfType<MonoBehaviour> ().ToList ()) {
				if (!behaviour.awoken) {
					behaviour.awoken = true;
					Call (behaviour, "Awake");
				}
			}
			foreach (var child in root.transform.children.ToList ()) {
				AwakeTree (child.gameObject);
			}
		}

		/// <summary>Copies an object with its children and components, pointing references inside it at the copies.</summary>
		internal static GameObject Clone (GameObject original)
		{
			var copies = new Dictionary<object, object> ();
			GameObject clone = null;
			Build (() => clone = CopyTree (original, null, copies));
			foreach (var pair in copies.Where (p => p.Key is Component)) {
				for (var type = pair.Key.GetType (); type != typeof (Component); type = type.BaseType) {
					if (type == typeof (MonoBehaviour)) {
						continue;
					}
					foreach (var field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue (pair.Key), copy;
						field.SetValue (pair.Value, value != null && copies.TryGetValue (value, out copy) ? copy : value);
					}
				}
			}
			clone.name = original.name + "(Clone)";
			AwakeTree (clone);
			return clone;
		}

		static GameObject CopyTree (GameObject original, GameObject parent, Dictionary<object, object> copies)
		{
			var copy = new GameObject (original.name) { tag = original.tag, active = original.active };
			copy.transform.position = original.transform.position;
			copy.transform.parent = parent == null ? null : parent.transform;
			copies [original] = copy;
			copies [original.transform] = copy.transform;
			foreach (var component in original.components) {
				var added = (Component)Activator.CreateInstance (component.GetType ());
				Attach (copy, added);
				copies [component] = added;
			}
			foreach (var child in original.transform.children) {
				CopyTree (child.gameObject, copy, copies);
			}
			return copy;
		}

		internal static void DestroyNow (Object target)
		{
			var component = target as Component;
			if (component != null) {
				component.gameObject.components.Remove (component);
				return;
			}
			var gameObject = target as GameObject;
			if (gameObject == null || !gameObject.inScene) {
				return;
			}
			foreach (var child in gameObject.transform.children.ToList ()) {
				DestroyNow (child.gameObject);
			}
			gameObject.transform.parent = null;
			gameObject.inScene = false;
			objects.Remove (gameObject);
		}

		internal static MethodInfo Method (Type type, string name)
		{
			return type.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		/// <summary>Calls a message by name, without its parameter where the method takes none; an exception is printed, as the console would.</summary>
		internal static void Call (MonoBehaviour behaviour, string name, object value = null)
		{
			var method = Method (behaviour.GetType (), name);
			if (method != null) {
				Run (() => method.Invoke (behaviour, method.GetParameters ().Length == 0 ? null : new [] { value }));
			}
		}

		internal static void Run (Action action)
		{
			try {
				action ();
			} catch (Exception e) {
				while (e is TargetInvocationException && e.InnerException != null) {
					e = e.InnerException;
				}
				Console.WriteLine ("Exception: " + e);
			}
		}

		/// <summary>Like the engine, starts a coroutine only on the main thread; from another thread the console shows the error.</summary>
		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps)
		{
			if (Thread.CurrentThread != mainThread) {
				Console.WriteLine ("Exception: StartCoroutine can only be called from the main thread");
				return;
			}
			var routine = new Routine { owner = owner, steps = steps };
			if (Step (routine)) {
				lock (routines) {
					routines.Add (routine);
				}
			}
		}

		internal static void StopCoroutine (IEnumerator steps)
		{
			lock (routines) {
				routines.RemoveAll (r => r.steps == steps);
			}
		}

		static bool Step (Routine routine)
		{
			bool more = false;
			Run (() => more = routine.steps.MoveNext ());
			var wait = more ? routine.steps.Current as WaitForSeconds : null;
			routine.wake = Time.time + (wait == null ? 0f : wait.seconds);
			return more;
		}

		/// <summary>Runs an action after a delay in scaled time, or in real time for the stand-ins' own work.</summary>
		public static void Later (MonoBehaviour owner, float seconds, bool real, Action act)
		{
			lock (timed) {
				timed.Add (new Timed { owner = owner, real = real, act = act, at = (real ? realtime : Time.time) + seconds });
			}
		}

		internal static void CancelInvoke (MonoBehaviour owner)
		{
			lock (timed) {
				timed.RemoveAll (t => t.owner == owner);
			}
		}

		static bool Alive (MonoBehaviour behaviour)
		{
			return behaviour.gameObject.activeInHierarchy && behaviour.gameObject.components.Contains (behaviour);
		}

		/// <summary>One frame: the pending Starts, the Updates, the event system's turn (a tap), the due coroutines and timed calls, then a pending scene load.</summary>
		public static void Frame (float delta, Action events = null)
		{
			Time.deltaTime = delta * Time.timeScale;
			Time.time += Time.deltaTime;
			realtime += delta;
			var behaviours = objects.ToList ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var behaviour in behaviours.Where (b => !b.started).ToList ()) {
				if (behaviour.enabled && Alive (behaviour)) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			}
			foreach (var behaviour in behaviours) {
				if (behaviour.started && behaviour.enabled && Alive (behaviour)) {
					Call (behaviour, "Update");
				}
			}
			if (events != null) {
				Run (events);
			}
			List<Routine> due;
			lock (routines) {
				due = routines.Where (r => r.wake <= Time.time).ToList ();
			}
			foreach (var routine in due) {
				bool stopped;
				lock (routines) {
					stopped = !routines.Contains (routine);
				}
				if (!stopped && (!Alive (routine.owner) || !Step (routine))) {
					StopCoroutine (routine.steps);
				}
			}
			for (;;) {
				Timed next;
				lock (timed) {
					next = timed.FirstOrDefault (t => t.at <= (t.real ? realtime : Time.time));
					timed.Remove (next);
				}
				if (next == null) {
					break;
				}
				if (next.owner == null || next.owner.gameObject.inScene) {
					Run (next.act);
				}
			}
			if (pendingScene != null) {
				Load (pendingScene);
			}
		}

		/// <summary>A tap through the event system: only an active, interactable button acts.</summary>
		public static bool Tap (string name)
		{
			var target = GameObject.Find (name);
			var button = target == null ? null : target.GetComponent<UI.Button> ();
			if (button == null || !button.interactable) {
				return false;
			}
			button.onClick.Invoke ();
			return true;
		}

		/// <summary>The app going to the background or coming back: OnApplicationPause to every active object.</summary>
		public static void Pause (bool paused)
		{
			foreach (var o in objects.Where (o => o.activeInHierarchy).ToList ()) {
				o.SendMessage ("OnApplicationPause", paused);
			}
		}
	}
}
