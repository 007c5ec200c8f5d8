using UnityEngine;

/// <summary>
/// One for the whole run, kept across scene loads. back_scene names the shop that last opened the
/// store, so that zMyStore.p_scene can load it back.
/// </summary>
public class GameManager : MonoBehaviour
{
	public string back_scene;
	private static GameManager instance;
	
	public static GameManager Instance {
		get {
			if (!instance) {
				instance = new GameObject ("GameManager").AddComponent<GameManager> ();
				DontDestroyOnLoad (instance.gameObject);
				
				// A first run has no saved slots yet. "0" marks a free slot, as zMyStore writes
				// back on resale.
				foreach (var slots in new[] { AppConstants.store_cafe_items, AppConstants.store_ice_items, AppConstants.store_toy_items }) {
					foreach (var key in slots) {
						if (PlayerPrefs.GetString (key) == "")
							PlayerPrefs.SetString (key, "0");
					}
				}
			}
			return instance;
		}
	}
}
