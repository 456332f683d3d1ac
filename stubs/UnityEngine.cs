// Stand-in for the Unity engine (UnityEngine, .UI, .SceneManagement, .EventSystems): what the scripts
// call and the few members the host needs. No rendering, no physics: the host sends Unity's messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy (null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Removes the object at once in this stub; Unity delays destruction until after the
		/// current Update loop.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj is Component component) {
				component.gameObject.components.Remove (component);
				return;
			}
			GameObject gameObject = (GameObject)obj;
			SceneManager.objects.Remove (gameObject);
			gameObject.children.ForEach (Destroy);
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component> ();
		internal List<GameObject> children = new List<GameObject> ();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			SceneManager.objects.Add (this);
		}

		public Transform transform => GetComponent<Transform> ();

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only sets the flag in this stub; Unity also sends OnEnable or OnDisable to the object's
		/// scripts.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : class => components.OfType<T> ().FirstOrDefault ();

		public T GetComponentInChildren<T> () where T : class =>
			GetComponent<T> () ?? children.Select (child => child.GetComponentInChildren<T> ()).FirstOrDefault (found => found != null);

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag (string tag) => SceneManager.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);

		public static GameObject FindGameObjectWithTag (string tag) => FindWithTag (tag);

		// Calls the method of that name, private too, on each script of the object, as Unity does.
		public void SendMessage (string methodName, object value = null) {
			// An object with no matching method is passed over silently here; Unity's SendMessage
			// logs an error by default when no receiver is found.
			foreach (Component component in components.ToArray ()) {
				MethodInfo method = component.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (m => m.Name == methodName && m.GetParameters ().Length == (value == null ? 0 : 1));
				method?.Invoke (component, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new [] { value }, null);
			}
		}

		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			copy.components = components.Select (component => component.Clone (copy)).ToList ();
			copy.transform.parent = parent;
			foreach (GameObject child in children) {
				child.Copy (copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () where T : class => gameObject.GetComponent<T> ();

		public T GetComponentInChildren<T> () where T : class => gameObject.GetComponentInChildren<T> ();

		internal Component Clone (GameObject owner) {
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;

		public Vector3 forward => rotation * Vector3.forward;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform = value;
				value?.gameObject.children.Add (gameObject);
			}
		}
	}

	public class MonoBehaviour : Component {
		internal static int frame;

		// Runs the coroutine at once to its end: each yield is a frame, WaitForSeconds is not waited out.
		public void StartCoroutine (IEnumerator routine) {
			while (routine.MoveNext ()) {
				frame++;
			}
		}
	}

	public class WaitForSeconds {
		public WaitForSeconds (float seconds) {
		}
	}

	public class AsyncOperation {
		readonly string sceneName;
		readonly int startFrame = MonoBehaviour.frame;
		bool done;

		internal AsyncOperation (string sceneName) {
			this.sceneName = sceneName;
		}

		public float progress => Math.Min (1f, (MonoBehaviour.frame - startFrame) / 4f);

		public bool isDone {
			get {
				if (!done && progress >= 1f) {
					done = true;
					SceneManager.LoadScene (sceneName);
				}
				return done;
			}
		}
	}

	public class Animator : Component {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) => bools [name] = value;

		public bool GetBool (string name) => bools.GetValueOrDefault (name);
	}

	public class Collider : Component {
	}

	public class Rigidbody : Component {
		public Vector3 velocity;

		/// <summary>
		/// Adds the force to velocity as it is in this stub; Unity's default ForceMode.Force
		/// divides by mass and scales by the physics time step.
		/// </summary>
		public void AddForce (Vector3 force) => velocity = new Vector3 (velocity.x + force.x, velocity.y + force.y, velocity.z + force.z);
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play () => isPlaying = true;

		public void Stop () => isPlaying = false;
	}

	public class Texture2D : Object {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);

		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);

		public override string ToString () => "(" + x + ", " + y + ", " + z + ")";
	}

	public struct Quaternion {
		public float x, y, z, w;

		public static Quaternion identity => new Quaternion { w = 1 };

		// Turns v by the rotation: v + w t + q × t, where t = 2 q × v.
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3 (v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public struct Color {
		public float r, g, b, a;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string dataPath = "Game_Data";
		// Easy Save 2's and Kii Cloud's files
		public static string persistentDataPath = "saves";

		public static void Quit () => Console.WriteLine ("The game quits.");
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Slider : Component {
		public float value;
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : Component {
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single }

	public struct Scene {
		public string name;

		public GameObject[] GetRootGameObjects () => SceneManager.objects.Where (o => o.transform.parent == null).ToArray ();
	}

	public static class SceneManager {
		internal static List<GameObject> objects = new List<GameObject> ();
		static string activeScene = "";

		public static Scene GetActiveScene () => new Scene { name = activeScene };

		// Ends the current scene's objects and makes the named scene active.
		public static void LoadScene (string sceneName, LoadSceneMode mode = LoadSceneMode.Single) {
			// Done at once here; Unity loads the scene in the next frame.
			objects.Clear ();
			activeScene = sceneName;
		}

		public static AsyncOperation LoadSceneAsync (string sceneName, LoadSceneMode mode) => new AsyncOperation (sceneName);
	}
}
