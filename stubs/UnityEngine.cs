// Stand-in for the Unity engine, which does not run here: only the members that src/ and
// example/ call. Engine is not Unity's: it plays the host's part, a scene and its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Distance (Vector3 a, Vector3 b) {
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public class Object {
		public string name;
		/// <summary>
		/// Removes the GameObject from the scene at once and does nothing for a component, unlike
		/// Unity, which also destroys components and delays destruction until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy (Object obj) { Engine.scene.Remove (obj as GameObject); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () where T : class { return components.OfType<T> ().FirstOrDefault (); }
		public void SendMessage (string methodName, object value) {
			foreach (Component component in components.ToArray ()) Engine.Call (component, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component {
		public Vector3 position, eulerAngles;
		public void LookAt (Transform target) {
			Vector3 to = target.position;
			double flat = Math.Sqrt ((to.x - position.x) * (to.x - position.x) + (to.z - position.z) * (to.z - position.z));
			// Yaw comes from Atan2, so it lies between -180 and 180 here. Unity reads eulerAngles
			// back in 0 to 360, so a target due left gives -90 here and 270 in Unity.
			eulerAngles = new Vector3 ((float)(Math.Atan2 (position.y - to.y, flat) * 180 / Math.PI), (float)(Math.Atan2 (to.x - position.x, to.z - position.z) * 180 / Math.PI), 0);
		}
	}

	public class Collider : Component { }
	public class BoxCollider : Collider { public bool isTrigger; }
	public class Rigidbody : Component { public bool isKinematic; }

	public class Animation : Component {
		string playing;
		public void Play (string clip) { playing = clip; }
		public bool IsPlaying (string clip) { return playing == clip; }
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public static void print (object message) { Console.WriteLine (message); }
		public void StartCoroutine (string methodName) {
			new Engine.Routine { owner = this, steps = (IEnumerator)Engine.Call (this, methodName) }.Step ();
		}
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Escape }
	public static class Time { public static float timeScale = 1, deltaTime; }
	public static class AudioListener { public static float volume = 1; }
	public static class Input {
		internal static KeyCode[] pressed = { };
		public static bool GetKeyDown (KeyCode key) { return pressed.Contains (key); }
	}
	public static class Application { public static string loadedLevelName; public static int loadedLevel; }
	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in this dictionary for the process, unlike Unity's PlayerPrefs, which
		/// are stored between runs. A missing key gives 0 in both.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int> ();
		public static int GetInt (string key) { return values.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) { values[key] = value; }
	}

	public static class Engine {
		public static readonly List<GameObject> scene = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();

		public static void LoadLevel (string name, int buildIndex) {
			Application.loadedLevelName = name;
			Application.loadedLevel = buildIndex;
			scene.Clear ();
			routines.Clear ();
		}

		// Start once, then Update, on each script of each active object; then the coroutines due.
		public static void Frame (float seconds, params KeyCode[] keys) {
			Time.deltaTime = seconds * Time.timeScale;
			Input.pressed = keys;
			Routine[] waiting = routines.ToArray ();
			foreach (GameObject gameObject in scene.ToArray ())
				foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour> ().ToArray ())
					if (gameObject.activeSelf) {
						if (!script.started) Call (script, "Start");
						script.started = true;
						Call (script, "Update");
					}
			foreach (Routine routine in waiting) {
				routine.wait -= Time.deltaTime;
				if (!scene.Contains (routine.owner.gameObject)) routines.Remove (routine);
				else if (routine.wait <= 0) routine.Step ();
			}
		}

		internal static object Call (object target, string methodName, params object[] args) {
			return target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, args);
		}

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
			public void Step () {
				routines.Remove (this);
				if (!steps.MoveNext ()) return;
				routines.Add (this);
				wait = steps.Current is WaitForSeconds delay ? delay.seconds : 0;
			}
		}
	}
}
