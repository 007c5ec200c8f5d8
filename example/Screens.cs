// The console example: it does the engine's part for the game's screens. It lays out each screen's
// named objects with blank art, attaches the scripts, runs Start, frames and coroutines, presses
// buttons and types text from its command line, and prints what the screen shows.
//   dotnet run --project example -- SCENE ACTION...
// SCENE: textfield, shop1, shop2, shop3 or store. ACTION: press:NAME or type:TEXT.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Screens
{
	const float frameSeconds = 0.1f;
	static readonly string[] scenes = { "textfield", "shop1", "shop2", "shop3", "store" };
	static readonly string[] notices = { "soldz", "soldz2", "soldz3" };
	static readonly string[] slots = Names ("t", 4).Concat (Names ("i", 10)).Concat (Names ("c", 7)).ToArray ();
	static readonly tk2dSpriteCollectionData art = new tk2dSpriteCollectionData { spriteNames = Names ("c", 25).Concat (Names ("i", 30)).Concat (Names ("t", 24)).ToArray () };

	static string[] Names (string prefix, int count) => Enumerable.Range (1, count).Select (n => prefix + n).ToArray ();

	public static int Main (string[] args)
	{
		Engine.Reset (Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? "playerprefs.txt");
		var opened = args.Length > 0 ? Begin (args [0]) : null;
		if (opened == null) {
			Console.Error.WriteLine ("usage: SCENE ACTION..., SCENE one of " + string.Join (", ", scenes) + ", ACTION press:NAME or type:TEXT");
			return 1;
		}
		Console.WriteLine (args [0] + ": " + opened);
		foreach (var action in args.Skip (1).TakeWhile (a => Engine.requestedLevel == null))
			Console.WriteLine (action + ": " + Act (action));
		// The engine saves on quit.
		PlayerPrefs.Save ();
		return 0;
	}

	// The game makes its manager on its first screen; this run may start on any screen, so it is
	// made first. Returns null for a scene this example doesn't know.
	public static string Begin (string scene)
	{
		var manager = GameManager.Instance;
		return Open (scene) ? Run () : null;
	}

	public static string Act (string action)
	{
		var pressed = action.StartsWith ("press:") ? GameObject.Find (action.Substring (6)) : null;
		if (action.StartsWith ("type:"))
			GameObject.Find ("InputField").GetComponent<InputField> ().text = action.Substring (5);
		else if (pressed)
			pressed.GetComponent<tk2dButton> ().Press ();
		else
			return "nothing named " + action.Substring (action.IndexOf (':') + 1) + " shows";
		return Run ();
	}

	// Ten simulated seconds of frames: what shows after the first frame, then the balance and the
	// level. A level that the code asks for is laid out when it is known, else the run ends.
	public static string Run ()
	{
		var shown = "";
		for (var frame = 0; frame < 10 / frameSeconds; frame++) {
			if (Engine.requestedLevel != null && !Open (Engine.requestedLevel))
				return shown + "level " + Engine.requestedLevel + ", not part of this code: the run ends";
			Engine.Frame (frameSeconds);
			if (frame == 0)
				shown = Shows ();
		}
		var balance = GameObject.Find ("balance");
		return shown + (balance ? " | balance " + balance.GetComponent<tk2dTextMesh> ().text : "") + " | level " + Application.loadedLevelName;
	}

	static string Shows ()
	{
		if (Application.loadedLevelName == "textfield")
			return "Button " + (GameObject.Find ("Button") ? "on" : "off");
		var shown = string.Concat (notices.Where (n => GameObject.Find (n)).Select (n => n + " shown, "));
		var msg1 = GameObject.Find ("msg1");
		shown += !GameObject.Find ("dial1") ? "dial1 shut" : "dial1 open" + (msg1 ? " \"" + msg1.GetComponent<tk2dTextMesh> ().text.Replace ("\n", "\\n") + "\"" : "");
		if (Application.loadedLevelName == "store")
			shown += " | shelf:" + string.Concat (slots.Select (GameObject.Find).Where (s => s.GetComponent<Renderer> ().sortingOrder > 0).Select (s => " " + s.name + "=" + art.spriteNames [s.GetComponent<tk2dSprite> ().spriteId]));
		return shown;
	}

	// Lays out a scene's named objects, with blank art, as the scene file would.
	static bool Open (string scene)
	{
		if (!scenes.Contains (scene))
			return false;
		Engine.Load (scene);
		if (scene == "textfield") {
			var script = new GameObject ("textfield").AddComponent<textfield> ();
			script.name = new GameObject ("InputField").AddComponent<InputField> ();
			Button ("next", script.gameObject, new GameObject ("Button"));
			Button ("back", script.gameObject, null);
			return true;
		}
		var main = new GameObject ("Main");
		main.AddComponent<ParticleSystem> ();
		main.AddComponent<s0_particles> ();
		var dial1 = new GameObject ("dial1");
		Button ("okay", main, dial1);
		Button ("cancel", main, dial1);
		Button ("p_main", main, null);
		var balance = new GameObject ("balance").AddComponent<tk2dTextMesh> ();
		if (scene == "store") {
			new GameObject ("msg1").AddComponent<tk2dTextMesh> ().transform.parent = dial1.transform;
			Button ("p_scene", main, null);
			Button ("rateUs", main, null);
			new GameObject ("chara").AddComponent<tk2dSpriteAnimator> ();
			foreach (var slot in slots)
				Sprite (slot, null).AddComponent<Renderer> ();
			Button ("cross1", main, null, "sale_toy").AddComponent<Renderer> ();
			Button ("cross2", main, null, "sale_ice").AddComponent<Renderer> ();
			Button ("cross3", main, null, "sale_cafe").AddComponent<Renderer> ();
			var store = main.AddComponent<zMyStore> ();
			store.balance = balance;
			store.dial1 = dial1;
			return true;
		}
		Button ("p_store", main, null);
		foreach (var notice in notices)
			new GameObject (notice);
		var items1 = new GameObject ("Items1");
		var rowHeads = scene == "shop1" ? new[] { 1, 6, 11, 16, 21 } : scene == "shop2" ? new[] { 1, 11, 21 } : new[] { 1, 9, 17 };
		foreach (var head in rowHeads)
			Sprite ("i" + head, items1);
		dynamic shop = scene == "shop1" ? main.AddComponent<shop1> () : scene == "shop2" ? main.AddComponent<shop2> () : (object)main.AddComponent<shop3> ();
		shop.balance = balance;
		shop.dial1 = dial1;
		return true;
	}

	static GameObject Button (string name, GameObject target, GameObject parent, string action = null)
	{
		var button = new GameObject (name);
		if (parent)
			button.transform.parent = parent.transform;
		var tk2d = button.AddComponent<tk2dButton> ();
		tk2d.targetObject = target;
		tk2d.ActionUp = action ?? name;
		return button;
	}

	static GameObject Sprite (string name, GameObject parent)
	{
		var sprite = new GameObject (name);
		if (parent)
			sprite.transform.parent = parent.transform;
		sprite.AddComponent<tk2dSprite> ().Collection = art;
		return sprite;
	}
}
