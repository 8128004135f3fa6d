// Stand-in for the Unity engine's player: the scenes in build order, each with the method that
// builds it, and the frame loop that runs their scripts. The host (the example, the tests) drives it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class PlayerLoop {
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Waiting> waiting = new List<Waiting> ();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static double clock;
		internal static int pending = -1;
		static (string name, Action build)[] scenes = new (string, Action)[0];

		public static bool HasQuit { get; internal set; }
		public static string Scene => scenes [Application.loadedLevel].name;
		public static IEnumerable<GameObject> Objects => objects;

		public static void SetBuildOrder (params (string name, Action build)[] buildOrder) {
			scenes = buildOrder;
		}

		internal static int IndexOf (string name) {
			return Array.FindIndex (scenes, s => s.name == name);
		}

		// Every object of the old scene goes, with its coroutines and invokes.
		public static void Load (string name) {
			pending = IndexOf (name);
			Load ();
		}

		static void Load () {
			foreach (GameObject gameObject in objects) {
				gameObject.destroyed = true;
			}
			objects.Clear ();
			waiting.Clear ();
			Application.loadedLevel = pending;
			pending = -1;
			scenes [Application.loadedLevel].build ();
		}

		public static void Press (KeyCode key) {
			keys.Add (key);
		}

		// One frame: Start where due, FixedUpdate, Update, then the due coroutines and invokes; a
		// scene load asked for during the frame takes effect at its end.
		public static void Step (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			Each (null);
			Each ("FixedUpdate");
			Each ("Update");
			foreach (Waiting w in waiting.ToList ()) {
				if (waiting.Contains (w) && clock >= w.due - 1e-6) {
					w.Run ();
				}
			}
			keys.Clear ();
			if (pending >= 0) {
				Load ();
			}
		}

		static void Each (string message) {
			foreach (MonoBehaviour script in objects.SelectMany (o => o.scripts).ToList ()) {
				if (script.enabled && script.gameObject.activeInHierarchy) {
					if (!script.started) {
						script.started = true;
						script.Call ("Start");
					}
					if (message != null) {
						script.Call (message);
					}
				}
			}
		}
	}
}
