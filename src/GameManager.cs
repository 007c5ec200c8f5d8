using UnityEngine;

/// <summary>
/// One for the whole run, kept across scene loads. sceneb names the shop that last opened the
/// store, so that zMyStore.p_scene can load it back.
/// </summary>
public class GameManager : MonoBehaviour
{
	public string sceneb;
	private static GameManager instance;
	
	public static GameManager Instance {
		get {
			if (!instance) {
				instance = new GameObject ("GameManager").AddComponent<GameManager> ();
				DontDestroyOnLoad (instance.gameObject);
			}
			return instance;
		}
	}
}
