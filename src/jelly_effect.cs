using UnityEngine;

/// <summary>
/// Added to every shop item by makeItems. Nothing calls a member of it.
/// </summary>
public class jelly_effect : MonoBehaviour
{
}
