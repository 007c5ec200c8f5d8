/*
 * Inventory scene where the player resells owned cafe, ice and toy items for half the price saved
 * with them. init lays out the 4 toy, 10 ice and 7 cafe items and gives each a cloned cross
 * button. checkItems then shows or hides each item from its PlayerPrefs slot, where "0" means
 * empty and any other value reads as sprite name and price. A sale_* call records the item and the
 * halved price and opens dial1; okay empties the slot and cash_up counts the money in. The
 * counting counter keeps the scene buttons inert while any count runs.
 */
using UnityEngine;
using System.Collections;

public class zMyStore : MonoBehaviour
{
	public tk2dTextMesh balance;
	public GameObject dial1;
	private GameObject temp;
	private int counting;
	/// <summary>
	/// Several cash_up coroutines can overlap, so a counter rather than a flag decides readiness;
	/// ready is true only at zero.
	/// </summary>
	private bool ready { get { return counting == 0; } }
	private int num_cafe;
	private int num_ice;
	private int num_toys;
	/// <summary>
	/// Which list okay acts on: 1 cafe, 2 ice, 3 toy. It is set by the matching sale_* method and
	/// starts at 0.
	/// </summary>
	private int type;
	private int price;
	/// <summary>
	/// Splits stored values such as "t5_100" into a sprite name and a price.
	/// </summary>
	char[] delimiterChars = {' ', ',', '.', ':', '_'};
	
	IEnumerator ani_man ()
	{
		// The int overload of Random.Range excludes its upper bound, so the wait is 3 to 6
		// seconds.
		var delay = Random.Range (3, 7);
		
		yield return new WaitForSeconds (delay);
		GameObject.Find ("chara").GetComponent<tk2dSpriteAnimator> ().Play ();
		
		// Each run starts the next one, so the animation repeats for the life of this object.
		StartCoroutine (ani_man ());
	}
	
	void Start ()
	{
		StartCoroutine (ani_man ());
		
		dial1.SetActive (false);
		// init must come before checkItems: checkItems reads the tk2dButton on each item's first
		// child, and init is where the cross buttons get parented under the items.
		init ();
		
		balance.text = PlayerPrefs.GetFloat ("CASH_IN_HAND").ToString () + "$";
		
		checkItems ();
		
		AdsHandler.Instance.ShowLeadboltAlert();
	}
	
	void checkItems ()
	{
		Debug.Log (PlayerPrefs.GetString (AppConstants.store_cafe_items [0]));
		
		for (var a = 0; a < 4; a++) {
			// Toy slots 0 to 3 map to objects t1 to t4. An empty slot is drawn at sortingOrder -1
			// with its cross button disabled; a filled one is drawn at 10 with its cross at 12.
			if (PlayerPrefs.GetString (AppConstants.store_toy_items [a]) == "0") {
				GameObject.Find ("t" + (a + 1)).GetComponent<Renderer> ().sortingOrder = -1;
				GameObject.Find ("t" + (a + 1)).transform.GetChild (0).GetComponent<Renderer> ().sortingOrder = -1;
				GameObject.Find ("t" + (a + 1)).transform.GetChild (0).GetComponent<tk2dButton> ().enabled = false;
			} else {
				GameObject.Find ("t" + (a + 1)).GetComponent<Renderer> ().sortingOrder = 10;
				GameObject.Find ("t" + (a + 1)).transform.GetChild (0).GetComponent<Renderer> ().sortingOrder = 12;
				GameObject.Find ("t" + (a + 1)).transform.GetChild (0).GetComponent<tk2dButton> ().enabled = true;
				
				// The first part names the sprite and the second is the stored price. For example,
				// "t5_100" shows sprite t5.
				string[] temp = PlayerPrefs.GetString (AppConstants.store_toy_items [a]).Split (delimiterChars);
				
				if (temp [0] != null) {
					GameObject.Find ("t" + (a + 1)).GetComponent<tk2dSprite> ().SetSprite (GameObject.Find ("t" + (a + 1)).GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName (temp [0]));
					
				}
				if (temp [1] != null) {
					Debug.Log (" 2 : " + temp [1]);
				}
				
			}
			
		}
		
		
	
		// Same pattern for the ten ice slots i1 to i10, then the seven cafe slots c1 to c7.
		for (var a = 0; a < 10; a++) {
			if (PlayerPrefs.GetString (AppConstants.store_ice_items [a]) == "0") {
				GameObject.Find ("i" + (a + 1)).GetComponent<Renderer> ().sortingOrder = -1;
				GameObject.Find ("i" + (a + 1)).transform.GetChild (0).GetComponent<Renderer> ().sortingOrder = -1;
				GameObject.Find ("i" + (a + 1)).transform.GetChild (0).GetComponent<tk2dButton> ().enabled = false;
				
				Debug.Log (GameObject.Find ("i" + (a + 1)).transform.GetChild (0).GetComponent<tk2dButton> ().itemNumber);
			} else {
				GameObject.Find ("i" + (a + 1)).GetComponent<Renderer> ().sortingOrder = 10;
				GameObject.Find ("i" + (a + 1)).transform.GetChild (0).GetComponent<Renderer> ().sortingOrder = 12;
				GameObject.Find ("i" + (a + 1)).transform.GetChild (0).GetComponent<tk2dButton> ().enabled = true;
				
				string[] temp = PlayerPrefs.GetString (AppConstants.store_ice_items [a]).Split (delimiterChars);
				
				if (temp [0] != null) {
					GameObject.Find ("i" + (a + 1)).GetComponent<tk2dSprite> ().SetSprite (GameObject.Find ("i" + (a + 1)).GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName (temp [0]));
					
				}
				
				
			}
			
		}
		
		
		for (var a = 0; a < 7; a++) {
			Debug.Log (GameObject.Find ("c" + (a + 1)).transform.GetChild (0).GetComponent<tk2dButton> ().itemNumber);
			
			if (PlayerPrefs.GetString (AppConstants.store_cafe_items [a]) == "0") {
				GameObject.Find ("c" + (a + 1)).GetComponent<Renderer> ().sortingOrder = -1;
				GameObject.Find ("c" + (a + 1)).transform.GetChild (0).GetComponent<Renderer> ().sortingOrder = -1;
				GameObject.Find ("c" + (a + 1)).transform.GetChild (0).GetComponent<tk2dButton> ().enabled = false;
				
			} else {
				GameObject.Find ("c" + (a + 1)).GetComponent<Renderer> ().sortingOrder = 10;
				GameObject.Find ("c" + (a + 1)).transform.GetChild (0).GetComponent<Renderer> ().sortingOrder = 12;
				GameObject.Find ("c" + (a + 1)).transform.GetChild (0).GetComponent<tk2dButton> ().enabled = true;
				
				string[] temp = PlayerPrefs.GetString (AppConstants.store_cafe_items [a]).Split (delimiterChars);
				
				if (temp [0] != null) {
					GameObject.Find ("c" + (a + 1)).GetComponent<tk2dSprite> ().SetSprite (GameObject.Find ("c" + (a + 1)).GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName (temp [0]));
					
				}
				
				
			}
			
			
			
		}
		
	}
	
	void cancel ()
	{
		dial1.SetActive (false);
	}
	
	void p_main ()
	{       
		if (ready) {
            Application.LoadLevel("2_SEL");
		}
	}
	
	void p_scene ()
	{       
		if (ready) {
			
			// Returns to whichever scene last stored back_scene.
			Application.LoadLevel (GameManager.Instance.back_scene);
		}
	}

    void rateUs()
    {
        if (ready)
        {
            AdsHandler.Instance.RateUs();
        }
    }
	
	void Update ()
	{
		
	}
	
	/// <summary>
	/// num is the 1-based slot number. The offer is half the stored price by integer division, so
	/// 100 gives 50 and 25 gives 12; nothing is paid until okay.
	/// </summary>
	void sale_cafe (int num)
	{
		dial1.SetActive (true);
		num_cafe = num; 
		type = 1;
		
		string[] temp = PlayerPrefs.GetString (AppConstants.store_cafe_items [(num - 1)]).Split (delimiterChars);
		price = int.Parse (temp [1]);
		price = (price / 2);
		GameObject.Find ("msg1").GetComponent<tk2dTextMesh> ().text = "       Do you want to \n sale this item in " + price.ToString () + "$ ?";
		
	}
	
	void sale_ice (int num)
	{
		dial1.SetActive (true);
		num_ice = num; 
		type = 2;
		
		string[] temp = PlayerPrefs.GetString (AppConstants.store_ice_items [(num - 1)]).Split (delimiterChars);
		price = int.Parse (temp [1]);

		price = (price / 2);
		GameObject.Find ("msg1").GetComponent<tk2dTextMesh> ().text = "       Do you want to \nre-sale this item in " + price.ToString () + "$ ?";
		
	}
	
	void sale_toy (int num)
	{
		
		dial1.SetActive (true);
		num_toys = num; 
		type = 3;
		
		string[] temp = PlayerPrefs.GetString (AppConstants.store_toy_items [(num - 1)]).Split (delimiterChars);
		price = int.Parse (temp [1]);
		price = (price / 2);
		GameObject.Find ("msg1").GetComponent<tk2dTextMesh> ().text = "       Do you want to \nre-sale this item in " + price.ToString () + "$ ?";
		
	}
	
	/// <summary>
	/// Re-parses the stored price instead of using the field, pays it through cash_up, then writes
	/// "0" to empty the slot and hides the item and disables its cross so it cannot be sold twice.
	/// With type still 0, only the dialog closes.
	/// </summary>
	void okay ()
	{
		if (type == 1) {
			
			Debug.Log (PlayerPrefs.GetString (AppConstants.store_cafe_items [(num_cafe - 1)]));
			
			string[] temp = PlayerPrefs.GetString (AppConstants.store_cafe_items [(num_cafe - 1)]).Split (delimiterChars);
			
			
			Debug.Log ("price:  " + temp [1]);
			if (temp [1] != null) {
				price = int.Parse (temp [1]);
				price = (price / 2);
				
				// cash_up runs to its first yield now, so counting is already above zero when the
				// slot is cleared.
				StartCoroutine (cash_up (price));
				
				PlayerPrefs.SetString (AppConstants.store_cafe_items [num_cafe - 1], "0");
				GameObject.Find ("c" + num_cafe).GetComponent<Renderer> ().sortingOrder = -1;
				GameObject.Find ("c" + num_cafe).transform.GetChild (0).GetComponent<Renderer> ().sortingOrder = -1;
				GameObject.Find ("c" + num_cafe).transform.GetChild (0).GetComponent<tk2dButton> ().enabled = false;
				
			}
			
			
		}
		if (type == 2) {
			
			
			string[] temp = PlayerPrefs.GetString (AppConstants.store_ice_items [(num_ice - 1)]).Split (delimiterChars);
			
			
			if (temp [1] != null) {
				price = int.Parse (temp [1]);
				price = (price / 2);
				
				StartCoroutine (cash_up (price));
				
				PlayerPrefs.SetString (AppConstants.store_ice_items [num_ice - 1], "0");
				GameObject.Find ("i" + num_ice).GetComponent<Renderer> ().sortingOrder = -1;
				GameObject.Find ("i" + num_ice).transform.GetChild (0).GetComponent<Renderer> ().sortingOrder = -1;
				GameObject.Find ("i" + num_ice).transform.GetChild (0).GetComponent<tk2dButton> ().enabled = false;
			}
			
			
		}
		if (type == 3) {
			
			
			string[] temp = PlayerPrefs.GetString (AppConstants.store_toy_items [(num_toys - 1)]).Split (delimiterChars);
			
			
			if (temp [1] != null) {
				price = int.Parse (temp [1]);
				price = (price / 2);
				
				StartCoroutine (cash_up (price));
				
				PlayerPrefs.SetString (AppConstants.store_toy_items [num_toys - 1], "0");
				GameObject.Find ("t" + num_toys).GetComponent<Renderer> ().sortingOrder = -1;
				GameObject.Find ("t" + num_toys).transform.GetChild (0).GetComponent<Renderer> ().sortingOrder = -1;
				GameObject.Find ("t" + num_toys).transform.GetChild (0).GetComponent<tk2dButton> ().enabled = false;
				
			}
			
			
		}
		
		
		
		
		dial1.SetActive (false);
		
		
	}
	
	IEnumerator cash_up (int price)
	{
		// While any count runs, ready is false and p_main, p_scene and rateUs do nothing.
		counting++;
		
		// This read only seeds the on-screen count; the saved total is read again at the end.
		var total = PlayerPrefs.GetFloat ("CASH_IN_HAND");
		
		GameObject.Find ("Main").GetComponent<s0_particles> ().play1 ();  
		
		// Shows one dollar more per step and yields on every second step. With total 100 and price
		// 25 it shows 101 to 125 across 13 yields.
		for (int a=0; a<price; a++) {
			if (a % 2 == 0)
				yield return new WaitForSeconds (0.000001f);
			balance.text = (total + (a + 1)).ToString () + "$";			
		}
		
		// Re-reading CASH_IN_HAND here lets overlapping sales each add their own price. Starting
		// from 100, selling for 25 and for 10 at once saves 135, whichever finishes first.
		total = PlayerPrefs.GetFloat ("CASH_IN_HAND") + price;
		PlayerPrefs.SetFloat ("CASH_IN_HAND", total);
		balance.text = PlayerPrefs.GetFloat ("CASH_IN_HAND").ToString () + "$";
		counting--;
	}
	
	/// <summary>
	/// Spaces each row from its first item: t2 to t4 in steps of 1.3 from t1, c2 to c7 in steps of
	/// 0.8 from c1, and i2 to i10 in steps of 0.55 from i1. Each keeps the first item's y and gets
	/// z 0.
	/// </summary>
	void init ()
	{
		//toy pos
		for (var s = 0; s < 3; s++) {
			
			
			// For example, s = 0 puts t2 at t1.x + 1.3, and s = 2 puts t4 at t1.x + 3.9.
			GameObject.Find ("t" + (s + 2)).transform.localPosition = new Vector3 (GameObject.Find ("t1").transform.localPosition.x + ((s + 1) * 1.3f), GameObject.Find ("t1").transform.localPosition.y, 0);
		}
		
		//cafe pos
		for (var s = 0; s < 6; s++) {			
			
			
			
			GameObject.Find ("c" + (s + 2)).transform.localPosition = new Vector3 (GameObject.Find ("c1").transform.localPosition.x + ((s + 1) * 0.8f), GameObject.Find ("c1").transform.localPosition.y, 0);
		}
		
		//ice pos
		for (var s = 0; s < 9; s++) {
			
			GameObject.Find ("i" + (s + 2)).transform.localPosition = new Vector3 (GameObject.Find ("i1").transform.localPosition.x + ((s + 1) * 0.55f), GameObject.Find ("i1").transform.localPosition.y, 0);
		}
		
		
		for (var a=1; a<5; a++) {
			// The collider is added so its bounds can size the cross placement. The cross clone
			// starts at (-10, -10) and is then set to a local offset of the collider's width minus
			// 0.4 and its full height.
			GameObject.Find ("t" + a).AddComponent<BoxCollider> ();
			
			
			temp = Instantiate (GameObject.Find ("cross1"), new Vector3 (-10, -10, 0), Quaternion.identity) as GameObject;
			temp.name = "crot" + a;
			temp.transform.parent = GameObject.Find ("t" + a).transform;			
			temp.transform.localPosition = new Vector3 (GameObject.Find ("t" + a).GetComponent<BoxCollider> ().bounds.size.x - 0.4f, GameObject.Find ("t" + a).GetComponent<BoxCollider> ().bounds.size.y, 0);
			
			// itemNumber is 1-based, the same numbering that sale_toy, sale_ice and sale_cafe undo
			// with num - 1.
			temp.GetComponent<tk2dButton> ().itemNumber = a;
		}
		
		// Ice and cafe crosses follow the same steps, with their own templates and name prefixes
		// and width offsets of 0.002 and 0.3.
		for (var a=1; a<11; a++) {
			GameObject.Find ("i" + a).AddComponent<BoxCollider> ();
			
			
			temp = Instantiate (GameObject.Find ("cross2"), new Vector3 (-10, -10, 0), Quaternion.identity) as GameObject;
			temp.name = "croi" + a;
			temp.transform.parent = GameObject.Find ("i" + a).transform;			
			temp.transform.localPosition = new Vector3 (GameObject.Find ("i" + a).GetComponent<BoxCollider> ().bounds.size.x - 0.002f, GameObject.Find ("i" + a).GetComponent<BoxCollider> ().bounds.size.y, 0);
			
			temp.GetComponent<tk2dButton> ().itemNumber = a;
		}
		
		
		for (var a=1; a<8; a++) {
			GameObject.Find ("c" + a).AddComponent<BoxCollider> ();
			
			
			temp = Instantiate (GameObject.Find ("cross3"), new Vector3 (-10, -10, 0), Quaternion.identity) as GameObject;
			temp.name = "croc" + a;
			temp.transform.parent = GameObject.Find ("c" + a).transform;			
			temp.transform.localPosition = new Vector3 (GameObject.Find ("c" + a).GetComponent<BoxCollider> ().bounds.size.x - 0.3f, GameObject.Find ("c" + a).GetComponent<BoxCollider> ().bounds.size.y, 0);
			
			temp.GetComponent<tk2dButton> ().itemNumber = a;
		}
	}
}
