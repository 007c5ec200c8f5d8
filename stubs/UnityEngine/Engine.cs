// Stand-in for the Unity engine's own running, which the example and the tests drive: Start once
// for each script before its first frame, then each frame Update and every coroutine whose wait
// has run out, on a simulated clock; a level load ends the old level's objects and their
// coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public GameObject owner;
			public IEnumerator steps;
			public double wake;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		internal static double time;

		// The level that the scripts asked for, until the host lays it out.
		public static string requestedLevel { get; internal set; }

		// A new run: no objects, the clock at 0 and the saved data read from the file, if any.
		public static void Reset (string prefsFile)
		{
			objects.Clear ();
			routines.Clear ();
			started.Clear ();
			time = 0;
			requestedLevel = null;
			Application.loadedLevelName = null;
			PlayerPrefs.Open (prefsFile);
		}

		// Ends the old level's objects, but those kept across loads, before a level is laid out.
		public static void Load (string level)
		{
			objects.RemoveAll (o => !o.kept);
			routines.RemoveAll (r => !objects.Contains (r.owner));
			requestedLevel = null;
			Application.loadedLevelName = level;
		}

		public static void Frame (float seconds)
		{
			time += seconds;
			var due = routines.Where (r => r.wake <= time).ToList ();
			var scripts = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.scripts).Where (s => s.enabled).ToList ();
			foreach (var script in scripts.Where (started.Add))
				GameObject.Call (script, "Start", null);
			foreach (var script in scripts)
				GameObject.Call (script, "Update", null);
			foreach (var routine in due.Where (routines.Contains)) {
				routines.Remove (routine);
				Step (routine);
			}
		}

		// Runs to the first wait at once, as the engine does.
		internal static void StartRoutine (GameObject owner, IEnumerator steps) => Step (new Routine { owner = owner, steps = steps });

		internal static void StopRoutines (GameObject owner) => routines.RemoveAll (r => r.owner == owner);

		static void Step (Routine routine)
		{
			if (!routine.steps.MoveNext ())
				return;
			routine.wake = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
			routines.Add (routine);
		}
	}
}
