// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the
// game's scripts, the plug-in stand-ins and the example's host part call. Nothing is drawn; the
// objects, their components and the saved data behave as the scripts expect. Engine.cs runs them.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// An object counts as null once its level has ended it, as in the engine.
		public static implicit operator bool (Object o) => o != null && Engine.objects.Contains (o as GameObject ?? ((Component)o).gameObject);

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = original.Clone ();
			copy.transform.position = position;
			return copy;
		}

		public static void DontDestroyOnLoad (GameObject target) => target.kept = true;
	}

	public sealed class GameObject : Object
	{
		public string name;
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal bool kept;
		readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal IEnumerable<MonoBehaviour> scripts => components.OfType<MonoBehaviour> ();

		// As in the engine, only an active object is found.
		public static GameObject Find (string name) => Engine.objects.Find (o => o.name == name && o.activeInHierarchy);

		public void SetActive (bool value) => activeSelf = value;

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		// Calls the named method, public or private, on each script; one that takes no parameter
		// is called without the value.
		public void SendMessage (string methodName, object value)
		{
			foreach (var script in scripts.ToList ())
				Call (script, methodName, value);
		}

		internal static void Call (MonoBehaviour script, string methodName, object value)
		{
			var method = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new[] { value }, null);
		}

		internal GameObject Clone ()
		{
			var copy = new GameObject (name + "(Clone)") { activeSelf = activeSelf };
			copy.components.AddRange (components.Where (c => c != transform).Select (c => c.CopyTo (copy)));
			copy.transform.localScale = transform.localScale;
			foreach (var child in transform.children) {
				var childCopy = child.gameObject.Clone ();
				childCopy.name = child.gameObject.name;
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();

		internal Component CopyTo (GameObject owner)
		{
			var copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;

		public void StartCoroutine (System.Collections.IEnumerator routine) => Engine.StartRoutine (gameObject, routine);
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal readonly List<Transform> children = new List<Transform> ();
		Transform up;

		public Vector3 position {
			get => up == null ? localPosition : up.position + localPosition;
			set => localPosition = up == null ? value : value - up.position;
		}

		// Becoming a child keeps the world position, as in the engine.
		public Transform parent {
			get => up;
			set {
				var world = position;
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
				position = world;
			}
		}

		public Transform GetChild (int index) => children [index];
	}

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
		public static readonly Quaternion identity = new Quaternion ();
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public class Renderer : Component
	{
		public int sortingOrder;
	}

	// Blank art has no size, so the bounds are empty.
	public class BoxCollider : Component
	{
		public Bounds bounds;
	}

	// Nothing is drawn: a play is written to the log.
	public class ParticleSystem : Component
	{
		public void Play () => Debug.Log ("particles play on " + gameObject.name);
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random ();

		// The top is excluded.
		public static int Range (int min, int max) => source.Next (min, max);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	// The log goes to standard error, each line with the simulated time.
	public static class Debug
	{
		public static void Log (object message) => System.Console.Error.WriteLine ("[" + Engine.time.ToString ("0.0", CultureInfo.InvariantCulture) + "s] " + message);
	}

	// Saved data, in memory; where the host names a file, read at the start of a run and written
	// on Save, one KEY=VALUE a line. An unset key gives 0 and "".
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string> ();
		static string file;

		public static float GetFloat (string key)
		{
			float.TryParse (GetString (key), NumberStyles.Float, CultureInfo.InvariantCulture, out var value);
			return value;
		}

		public static void SetFloat (string key, float value) => values [key] = value.ToString (CultureInfo.InvariantCulture);

		public static string GetString (string key) => values.TryGetValue (key, out var value) ? value : "";

		public static void SetString (string key, string value) => values [key] = value;

		public static void Save ()
		{
			if (file != null)
				File.WriteAllLines (file, values.Select (pair => pair.Key + "=" + pair.Value));
		}

		internal static void Open (string path)
		{
			values.Clear ();
			file = path;
			if (path != null && File.Exists (path))
				foreach (var pair in File.ReadAllLines (path).Select (line => line.Split ('=', 2)).Where (pair => pair.Length == 2))
					values [pair [0]] = pair [1];
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// The load happens between frames, when the host lays out the level.
		public static void LoadLevel (string name) => Engine.requestedLevel = name;
	}
}

namespace UnityEngine.UI
{
	public class InputField : Component
	{
		public string text = "";
	}
}
