// Stand-in for the 2D Toolkit plug-in, which can't be had here: sprites, text meshes, buttons and
// the sprite animator that the game's scripts use, with only the members that they call. Nothing
// is drawn.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	public string[] spriteNames;

	public int GetSpriteIdByName (string name) => Array.IndexOf (spriteNames, name);
}

// Keeps the sprite it shows.
public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public int spriteId;

	public void SetSprite (int id) => spriteId = id;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string ActionUp;
	public int itemNumber;

	// The host's press: it sends ActionUp with itemNumber to targetObject, unless the button is
	// disabled.
	public void Press ()
	{
		if (enabled)
			targetObject.SendMessage (ActionUp, itemNumber);
	}
}

// Nothing is drawn: a play is written to the log.
public class tk2dSpriteAnimator : MonoBehaviour
{
	public void Play () => Debug.Log (gameObject.name + " plays its animation");
}
