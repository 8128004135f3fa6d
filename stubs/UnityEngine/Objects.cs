// Stand-in for the Unity engine, which these machines lack and which is not rebuilt: the objects,
// components and scripts of a scene, with only the members that the game's scripts, the example and
// the tests call. Nothing is drawn, simulated or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Destroys a game object at once and ignores any other object, such as a component; Unity
		/// defers destruction to the end of the frame and does remove a destroyed component.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj is GameObject gameObject) {
				gameObject.Remove ();
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal bool destroyed;
		readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			PlayerLoop.objects.Add (this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal IEnumerable<MonoBehaviour> scripts => components.OfType<MonoBehaviour> ();

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInParent<T> () {
			return transform.GetComponentInParent<T> ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		// Calls the method of that name, public or not, on each script of this object.
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour script in scripts.ToList ()) {
				script.Call (methodName, value == null ? new object[0] : new[] { value });
			}
		}

		public static GameObject Find (string name) {
			return PlayerLoop.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return PlayerLoop.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}

		internal void Remove () {
			destroyed = true;
			PlayerLoop.objects.Remove (this);
			foreach (Transform child in transform.children) {
				child.gameObject.Remove ();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent) {
				T component = t.gameObject.GetComponent<T> ();
				if (component != null) {
					return component;
				}
			}
			return default (T);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		internal Transform parent;
		internal readonly List<Transform> children = new List<Transform> ();

		/// <summary>
		/// Leaves the transform in its old parent's children and throws on null, unlike Unity,
		/// which moves the transform to the new parent and unparents it on null.
		/// </summary>
		public void SetParent (Transform parent) {
			this.parent = parent;
			parent.children.Add (this);
		}

		public Transform GetChild (int index) {
			return children [index];
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Waiting waiting = new Waiting { owner = this, routine = routine };
			PlayerLoop.waiting.Add (waiting);
			waiting.Run ();
		}

		public void StartCoroutine (string methodName) {
			StartCoroutine ((IEnumerator) Call (methodName));
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			PlayerLoop.waiting.Add (new Waiting { owner = this, method = methodName, rate = repeatRate, due = PlayerLoop.clock + time });
		}

		public void CancelInvoke (string methodName) {
			PlayerLoop.waiting.RemoveAll (w => w.owner == this && w.method == methodName);
		}

		// Unity calls its messages although they are private; a fault in them reaches the caller.
		internal object Call (string methodName, params object[] args) {
			MethodInfo method = GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault (m => m.Name == methodName && m.GetParameters ().Length == args.Length);
			try {
				return method?.Invoke (this, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}
	}

	// A coroutine, or an invoke when routine is null, due at a time on the scaled clock.
	class Waiting {
		public MonoBehaviour owner;
		public IEnumerator routine;
		public string method;
		public float rate;
		public double due;

		public void Run () {
			if (routine == null) {
				due = Math.Max (due + rate, PlayerLoop.clock + rate);
				owner.Call (method);
			} else if (routine.MoveNext ()) {
				due = PlayerLoop.clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
			} else {
				PlayerLoop.waiting.Remove (this);
			}
		}
	}
}
