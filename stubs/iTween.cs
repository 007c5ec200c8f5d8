// Stand-in for the iTween animation plug-in, which can't be had here: MoveTo moves the object's x
// to "x" at "speed" after "delay" on the engine's simulated clock, then sends "oncomplete" with
// "oncompleteparams" to "oncompletetarget". The ease curve is not drawn, so it is ignored.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		easeInBack,
		easeInElastic,
	}

	public static Hashtable Hash (params object[] pairs)
	{
		var hash = new Hashtable ();
		for (var i = 0; i < pairs.Length; i += 2)
			hash [pairs [i]] = pairs [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) => Engine.StartRoutine (target, Move (target, args));

	// Drops the object's pending moves.
	public static void Stop (GameObject target) => Engine.StopRoutines (target);

	static IEnumerator Move (GameObject target, Hashtable args)
	{
		yield return new WaitForSeconds ((float)args ["delay"]);
		var position = target.transform.position;
		var x = (float)args ["x"];
		yield return new WaitForSeconds (Math.Abs (x - position.x) / (float)args ["speed"]);
		target.transform.position = new Vector3 (x, position.y, position.z);
		((GameObject)args ["oncompletetarget"]).SendMessage ((string)args ["oncomplete"], args ["oncompleteparams"]);
	}
}
