// Stand-in for the Unity engine (UnityEngine), not the engine: the members the game's scripts call,
// run for real on a simulated clock. The host (example/, tests/) builds the scene with new
// GameObject and AddComponent, keeps prefabs out of it with Engine.MakePrefab and moves time on
// with Engine.Advance.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion ();
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>The first component of that type on an object of the scene active in the hierarchy.</summary>
		public static Object FindObjectOfType (Type type) => Engine.Components (type).FirstOrDefault ();

		public static T[] FindObjectsOfType<T> () where T : Component => Engine.Components (typeof(T)).Cast<T> ().ToArray ();

		/// <summary>Copies the object with its children and components into the scene, at the root.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy ((GameObject)original);
			copy.transform.localPosition = position;
			return copy;
		}

		public static void Destroy (Object obj) => Engine.Remove ((GameObject)obj);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool removed;

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>A new object stands at the root of the scene, as in the engine.</summary>
		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.roots.Add (this);
		}

		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof(T));

		public Component AddComponent (Type type)
		{
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		/// <summary>Calls the method, public or not, on each component that has it: what a tap or a button does.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			object[] args = value == null ? new object[0] : new[] { value };
			bool received = false;
			foreach (Component component in components.ToList ()) {
				if (Engine.Method (component, methodName, args) != null) {
					received = true;
					Engine.Call (component, methodName, args);
				}
			}
			if (!received)
				throw new MissingMethodException ("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Calls the named method after time seconds, then every repeatRate seconds, whether the object is active or not.</summary>
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Repeat { owner = this, method = methodName, next = Engine.milliseconds + Engine.Ms (time), rate = Engine.Ms (repeatRate) });
		}

		public void CancelInvoke (string methodName)
		{
			foreach (Engine.Repeat repeat in Engine.invokes.Where (i => i.owner == this && i.method == methodName).ToList ()) {
				repeat.cancelled = true;
				Engine.invokes.Remove (repeat);
			}
		}

		public void StartCoroutine (IEnumerator routine) => Engine.Begin (this, routine, null);

		public void StartCoroutine (string methodName) => Engine.Begin (this, (IEnumerator)Engine.Call (this, methodName, new object[0]), methodName);

		/// <summary>Stops the coroutines started by that name; those started from an IEnumerator go on.</summary>
		public void StopCoroutine (string methodName)
		{
			foreach (Engine.Routine routine in Engine.coroutines.Where (r => r.owner == this && r.name == methodName).ToList ()) {
				routine.stopped = true;
				Engine.coroutines.Remove (routine);
			}
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3 (1f, 1f, 1f);
		public Vector3 position => parentTransform == null ? localPosition : parentTransform.position + localPosition;

		/// <summary>Moves the object under another one (or to the root), keeping where it stands in the world.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				if (parentTransform == null)
					Engine.roots.Remove (gameObject);
				else
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value == null)
					Engine.roots.Add (gameObject);
				else
					value.children.Add (this);
				localPosition = value == null ? world : world - value.position;
			}
		}

		public int childCount => children.Count;

		public Transform GetChild (int index) => children [index];
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	/// <summary>Saved values, kept as text in memory; an optional file that the host names holds them between runs.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string> ();
		static string file;

		public static int GetInt (string key) => values.TryGetValue (key, out string value) && int.TryParse (value, out int number) ? number : 0;

		public static void SetInt (string key, int value) => values [key] = value.ToString ();

		public static string GetString (string key) => values.TryGetValue (key, out string value) ? value : "";

		public static void SetString (string key, string value) => values [key] = value;

		public static bool HasKey (string key) => values.ContainsKey (key);

		public static void DeleteAll () => values.Clear ();

		/// <summary>Host side: reads the key=value lines of the file now, and Save writes them back there.</summary>
		public static void UseFile (string path)
		{
			file = path;
			if (File.Exists (path))
				foreach (string line in File.ReadAllLines (path))
					if (line.IndexOf ('=') > 0)
						values [line.Substring (0, line.IndexOf ('='))] = line.Substring (line.IndexOf ('=') + 1);
		}

		public static void Save ()
		{
			if (file != null)
				File.WriteAllLines (file, values.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random ();

		/// <summary>A whole number from min up to, not including, max.</summary>
		public static int Range (int min, int max) => generator.Next (min, max);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip) => Console.WriteLine ("sound: " + clip.name);
	}

	/// <summary>
	/// Host side of the stand-in, not part of the engine's API: the scene, the simulated clock and the
	/// frame loop. Each frame runs Start (once, before the first Update) and Update of the behaviours
	/// active in the hierarchy, then the repeating calls and the coroutines that are due.
	/// </summary>
	public static class Engine
	{
		internal class Repeat
		{
			internal MonoBehaviour owner;
			internal string method;
			internal long next, rate;
			internal bool cancelled;
		}

		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal string name;
			internal long resume;
			internal bool stopped;
		}

		const long FrameMs = 100;
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static readonly List<Repeat> invokes = new List<Repeat> ();
		internal static readonly List<Routine> coroutines = new List<Routine> ();

		/// <summary>Simulated time since Reset.</summary>
		public static long milliseconds { get; private set; }

		/// <summary>Empties the scene and stops the clock's calls, for a new scene.</summary>
		public static void Reset ()
		{
			roots.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			milliseconds = 0;
		}

		/// <summary>Takes a root object out of the scene: a prefab, found by nothing, copied by Instantiate.</summary>
		public static void MakePrefab (GameObject prefab) => roots.Remove (prefab);

		/// <summary>Every object of the scene, each before its children.</summary>
		public static IEnumerable<GameObject> All () => roots.ToList ().SelectMany (Tree);

		public static GameObject Find (string name) => All ().FirstOrDefault (g => g.name == name);

		static IEnumerable<GameObject> Tree (GameObject g) => new[] { g }.Concat (g.transform.children.SelectMany (c => Tree (c.gameObject)));

		/// <summary>Moves the clock on, a frame at a time.</summary>
		public static void Advance (float seconds)
		{
			long end = milliseconds + Ms (seconds);
			while (milliseconds < end) {
				milliseconds = Math.Min (end, milliseconds + FrameMs);
				Frame ();
			}
		}

		public static void Frame ()
		{
			foreach (MonoBehaviour behaviour in Components (typeof(MonoBehaviour)).Cast<MonoBehaviour> ().ToList ()) {
				if (behaviour.gameObject.removed)
					continue;
				if (!behaviour.started) {
					behaviour.started = true;
					Call (behaviour, "Start", new object[0]);
				}
				Call (behaviour, "Update", new object[0]);
			}
			foreach (Repeat repeat in invokes.ToList ()) {
				while (!repeat.cancelled && !repeat.owner.gameObject.removed && repeat.next <= milliseconds) {
					repeat.next += repeat.rate;
					Call (repeat.owner, repeat.method, new object[0]);
				}
			}
			foreach (Routine routine in coroutines.ToList ())
				if (!routine.stopped && routine.resume <= milliseconds)
					Step (routine);
		}

		internal static long Ms (float seconds) => (long)Math.Round (seconds * 1000.0);

		internal static IEnumerable<Component> Components (Type type) => All ().Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (type.IsInstanceOfType);

		internal static MethodInfo Method (object target, string name, object[] args) => target.GetType ().GetMethod (name, Members, null, args.Select (a => a.GetType ()).ToArray (), null);

		/// <summary>Calls the method if the target has it; exceptions come out as thrown.</summary>
		internal static object Call (object target, string name, object[] args) => Method (target, name, args)?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);

		internal static void Begin (MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine routine = new Routine { owner = owner, body = body, name = name };
			coroutines.Add (routine);
			Step (routine);
		}

		static void Step (Routine routine)
		{
			if (routine.owner.gameObject.removed || !routine.body.MoveNext ()) {
				coroutines.Remove (routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resume = milliseconds + (wait == null ? 0 : Ms (wait.seconds));
		}

		internal static GameObject Copy (GameObject original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = Clone (original, null, copies);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies)
				if (pair.Key is Behaviour)
					foreach (FieldInfo field in pair.Key.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public))
						field.SetValue (pair.Value, Within (field.GetValue (pair.Key), copies));
			return copy;
		}

		static GameObject Clone (GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject (original.name);
			if (parent != null)
				copy.transform.parent = parent;
			copy.SetActive (original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copies [original] = copy;
			copies [original.transform] = copy.transform;
			foreach (Component component in original.components.Where (c => !(c is Transform)))
				copies [component] = copy.AddComponent (component.GetType ());
			foreach (Transform child in original.transform.children)
				Clone (child.gameObject, copy.transform, copies);
			return copy;
		}

		/// <summary>A field that pointed inside the original points at the copy.</summary>
		static object Within (object value, Dictionary<Object, Object> copies)
		{
			if (value is Object single && copies.TryGetValue (single, out Object copy))
				return copy;
			if (value is Object[] array) {
				Array copied = (Array)array.Clone ();
				for (int i = 0; i < array.Length; i++)
					copied.SetValue (Within (array [i], copies), i);
				return copied;
			}
			return value;
		}

		internal static void Remove (GameObject gameObject)
		{
			if (gameObject.transform.parent == null)
				roots.Remove (gameObject);
			else
				gameObject.transform.parent.children.Remove (gameObject.transform);
			foreach (GameObject g in Tree (gameObject))
				g.removed = true;
		}
	}
}
