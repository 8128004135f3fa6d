// Stand-in for the Unity engine's components and services: only the members that the game's
// scripts, the example and the tests call. There is no screen, sound, vibration or browser.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Camera : Behaviour {
		public static Camera main => PlayerLoop.objects.Where (o => o.tag == "MainCamera" && o.activeInHierarchy)
			.Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled);
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) {
		}
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Animation : Behaviour {
		public void CrossFade (string animation) {
		}
	}

	public class Collider : Component {
	}

	public class Collision {
		public Collision (GameObject gameObject) {
			this.gameObject = gameObject;
		}

		public GameObject gameObject { get; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory only and lost when the process ends, unlike Unity, which saves prefs to
		/// disk.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key) {
			return prefs.TryGetValue (key, out object value) && value is int number ? number : 0;
		}

		public static void SetInt (string key, int value) {
			prefs [key] = value;
		}

		public static string GetString (string key) {
			return prefs.TryGetValue (key, out object value) && value is string text ? text : "";
		}

		public static void SetString (string key, string value) {
			prefs [key] = value;
		}

		public static void DeleteAll () {
			prefs.Clear ();
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (int index) {
			PlayerLoop.pending = index;
		}

		public static void LoadLevel (string name) {
			LoadLevel (PlayerLoop.IndexOf (name));
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL " + url);
		}

		public static void Quit () {
			PlayerLoop.HasQuit = true;
		}
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return PlayerLoop.keys.Contains (key);
		}
	}

	public static class Handheld {
		public static void Vibrate () {
		}
	}

	// No art ships: each load gives a blank placeholder named by its path.
	public static class Resources {
		/// <summary>
		/// Always gives a new placeholder named by the path, even where no asset exists; Unity
		/// returns null in that case.
		/// </summary>
		public static T Load<T> (string path) where T : Object, new () {
			return new T { name = path };
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
		float fill = 1;

		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp (value, 0, 1); }
		}
	}

	public class Text : Behaviour {
		public string text;
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Button : Behaviour {
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene (string sceneName) {
			Application.LoadLevel (sceneName);
		}
	}
}
