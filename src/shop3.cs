/*
 * Toy-shop scene that builds three rows of eight toy buttons and lets the player buy a toy into
 * the first empty of four saved toy slots. Each toy's button is set to send "sale" to the Main
 * object, and sale records the toy's id and price and opens the confirm dialog dial1. okay then
 * runs saleC, which checks CASH_IN_HAND in PlayerPrefs and either shows the no-money notice or
 * calls findIndex to find a free slot. A purchase animates the balance down in cash_up, and the
 * ready flag blocks new dialogs and scene changes until that count ends.
 */
using UnityEngine;
using System.Collections;

public class shop3 : MonoBehaviour
{
	public GameObject temp1;
	/// <summary>
	/// Holds all 24 toys by 0-based index; entries 0, 8 and 16 are the scene's row templates and
	/// the rest are clones made in makeItems.
	/// </summary>
	public GameObject[] rack1 = new GameObject[24];
	public GameObject dial1;
	private GameObject dia_sold;
	private GameObject dia_money;
	private GameObject dia_limit;
	/// <summary>
	/// False while cash_up counts down the balance; sale, p_main and p_store check it.
	/// </summary>
	private bool ready = true;
	private int num_item;
	private int item_type;
	/// <summary>
	/// Next toy slot findIndex tries, 0 to 3 in AppConstants.store_toy_items; it starts at 0 and is
	/// kept across purchases.
	/// </summary>
	private int slot_index;
	private string id_price;
	/// <summary>
	/// Set true by okay and cleared again by saleC before okay returns.
	/// </summary>
	public bool ok1;
	public tk2dTextMesh balance;
	void Start ()
	{
		dia_sold = GameObject.Find ("soldz");
		dia_money = GameObject.Find ("soldz3");
		dia_limit = GameObject.Find ("soldz2");		
		dia_sold.SetActive (false);
		dia_money.SetActive (false);
		dia_limit.SetActive (false);
		
		// Records this scene so zMyStore's p_scene can load it again.
		GameManager.Instance.back_scene = Application.loadedLevelName;
		
		dial1.SetActive (false);
		
		balance.text = PlayerPrefs.GetFloat ("CASH_IN_HAND").ToString () + "$";
		
		// The three row templates must be found before makeItems clones them.
		rack1 [0] = GameObject.Find ("i1");
		rack1 [8] = GameObject.Find ("i9");
		rack1 [16] = GameObject.Find ("i17");
		
		makeItems ();
		
		GameObject.Find ("i6").transform.localScale = new Vector3 (3 / 5f, 3 / 5f, 3 / 5f);
	}
	
	void makeItems ()
	{
		// Each row clones its template seven times, 0.93 units apart: row one gets i2 to i8 with
		// sprites t2 to t8, and rows two and three do the same from i9 and i17.
		for (var s = 1; s < 8; s++) {
			temp1 = Instantiate (GameObject.Find ("i1"), new Vector3 (GameObject.Find ("i1").transform.position.x + s * 0.93f, GameObject.Find ("i1").transform.position.y, 0), Quaternion.identity) as GameObject;
			temp1.name = "i" + (s + 1);
			temp1.transform.parent = GameObject.Find ("Items1").transform;
			temp1.GetComponent<tk2dSprite> ().SetSprite (temp1.GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("t" + (s + 1)));
			rack1 [s] = temp1;
		}
		for (var s = 1; s < 8; s++) {
			temp1 = Instantiate (GameObject.Find ("i9"), new Vector3 (GameObject.Find ("i9").transform.position.x + s * 0.93f, GameObject.Find ("i9").transform.position.y, 0), Quaternion.identity) as GameObject;
			temp1.name = "i" + (s + 1 + 8);
			temp1.transform.parent = GameObject.Find ("Items1").transform;
			temp1.GetComponent<tk2dSprite> ().SetSprite (temp1.GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("t" + (s + 1 + 8)));
			rack1 [s + 8] = temp1;
		}
		for (var s = 1; s < 8; s++) {
			temp1 = Instantiate (GameObject.Find ("i17"), new Vector3 (GameObject.Find ("i17").transform.position.x + s * 0.93f, GameObject.Find ("i17").transform.position.y, 0), Quaternion.identity) as GameObject;
			temp1.name = "i" + (s + 1 + 16);
			temp1.transform.parent = GameObject.Find ("Items1").transform;
			temp1.GetComponent<tk2dSprite> ().SetSprite (temp1.GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("t" + (s + 1 + 16)));
			rack1 [s + 16] = temp1;
		}
		
		// Prices fall by row: 100 for toys 1 to 8, 100 - 50 = 50 for 9 to 16, and 100 - 50 - 30 =
		// 20 for 17 to 24.
		for (var s = 0; s < 24; s++) {
			rack1 [s].AddComponent<items_detail> ();
			rack1 [s].GetComponent<items_detail> ().type = "toy";
			rack1 [s].GetComponent<items_detail> ().price = 100;
			if (s >= 8) {
				rack1 [s].GetComponent<items_detail> ().price -= 50;
			}
			if (s >= 16) {
				rack1 [s].GetComponent<items_detail> ().price -= 30;
			}
			rack1 [s].GetComponent<items_detail> ().id = "t" + (s + 1);
			rack1 [s].AddComponent<jelly_effect> ();
			// Each button targets Main with the sale action and its 1-based item number, which
			// sale turns back into a rack1 index with num - 1.
			rack1 [s].AddComponent<tk2dButton> ();
			rack1 [s].GetComponent<tk2dButton> ().targetObject = GameObject.Find ("Main");
			rack1 [s].GetComponent<tk2dButton> ().ActionUp = "sale";
			rack1 [s].GetComponent<tk2dButton> ().itemNumber = s + 1;
		}
	}
	
	void sale (int num)
	{
		// Only toys set item_type to 3, and okay buys only when item_type is 3. id_price looks like
		// "t5_100".
		if (rack1 [(num - 1)].GetComponent<items_detail> ().type == "toy") {
			item_type = 3;
			id_price = rack1 [(num - 1)].GetComponent<items_detail> ().id;
			id_price = id_price + "_" + rack1 [(num - 1)].GetComponent<items_detail> ().price.ToString ();
		}
		
		// ready is false while cash_up runs, so no dialog opens mid-count.
		if (ready) {
			dial1.SetActive (true);
			num_item = num;
		}
	}
	
	/// <summary>
	/// Completion callback of the notice tweens. It hides all three notices and puts them back at
	/// their start position, so the next slide starts from there.
	/// </summary>
	void sold_dia_false (int num)
	{	
		Debug.Log (num);
		dia_sold.SetActive (false);
		dia_money.SetActive (false);
		dia_limit.SetActive (false);
		dia_sold.transform.position = new Vector3 (-3.829562f, -3f, -0.6f);
		dia_money.transform.position = new Vector3 (-3.829562f, -3f, -0.6f);
		dia_limit.transform.position = new Vector3 (-3.829562f, -3f, -0.6f);
		
	}
	
	/// <summary>
	/// Shows one notice: 1 after a purchase, 2 for too little cash, 3 when no slot is free. All
	/// tweens are stopped and all notices hidden first, so an earlier slide cannot keep running
	/// over the new one; any other i just hides them.
	/// </summary>
	void dialog (int i)
	{
		iTween.Stop (dia_sold);
		iTween.Stop (dia_money);
		iTween.Stop (dia_limit);
		dia_sold.SetActive (false);
		dia_money.SetActive (false);
		dia_limit.SetActive (false);
		if (i == 1) {
			
			dia_sold.SetActive (true);
			// Waits 1 s, then slides to x = 8 at speed 10; the money and limit notices wait 3.2 s
			// and 1.5 s instead.
			iTween.MoveTo (dia_sold, iTween.Hash ("x", 8f, "speed", 10f, "delay", 1f, "easetype", iTween.EaseType.easeInElastic, "oncomplete", "sold_dia_false", "oncompleteparams", 1, "oncompletetarget", gameObject));
		}
		if (i == 2) {
			
			dia_money.SetActive (true);
			iTween.MoveTo (dia_money, iTween.Hash ("x", 8f, "speed", 10f, "delay", 3.2f, "easetype", iTween.EaseType.easeInElastic, "oncomplete", "sold_dia_false", "oncompleteparams", 1, "oncompletetarget", gameObject));
		}
		if (i == 3) {
			
			dia_limit.SetActive (true);
			iTween.MoveTo (dia_limit, iTween.Hash ("x", 8f, "speed", 10f, "delay", 1.5f, "easetype", iTween.EaseType.easeInElastic, "oncomplete", "sold_dia_false", "oncompleteparams", 1, "oncompletetarget", gameObject));
		}
		

		
	}
	
	void saleC (int num)
	{
		// Compares saved cash against the toy's price. For example, 40 cash and a 50 price shows
		// notice 2 and buys nothing.
		if (PlayerPrefs.GetFloat ("CASH_IN_HAND") >= rack1 [(num - 1)].GetComponent<items_detail> ().price) {
			
			findIndex (num);
			
		} else {
			
			dialog (2);
		}
		
		ok1 = false;
	}
	
	void findIndex (int num)
	{
		if (item_type == 3) {
			// A stored "0" marks an empty slot; any other value is a bought toy's id_price.
			if (PlayerPrefs.GetString (AppConstants.store_toy_items [slot_index]) == "0") {
				dialog (1);
				
				GameObject.Find ("Main").GetComponent<s0_particles> ().play1 ();
				
				// cash_up runs up to its first yield right here, so ready is already false before
				// the slot is written.
				StartCoroutine (cash_up (rack1 [(num - 1)].GetComponent<items_detail> ().price));
				Debug.Log ("saved");
				PlayerPrefs.SetString (AppConstants.store_toy_items [slot_index], id_price);		
				Debug.Log (PlayerPrefs.GetString (AppConstants.store_toy_items [slot_index]));
				Debug.Log ("at  " + slot_index);
			} else {
				
				// Walks slots up to index 3. slot_index is not reset, so a later search starts at the
				// last slot it reached.
				if (slot_index < 3) {
					Debug.Log ("not find");
					slot_index = slot_index + 1;
					findIndex (num);
				} else {
					dialog (3);
				}
			}
		}
	}
	
	void cancel ()
	{
		dial1.SetActive (false);
	}
	
	void okay ()
	{
		ok1 = true;
		// item_type is 3 only after sale has seen a toy, so okay before any sale only closes the
		// dialog.
		if (item_type == 3) {
			saleC (num_item);
		}
		dial1.SetActive (false);
	}
	
	void p_main ()
	{       
		if (ready) {
			Application.LoadLevel ("scroll1");
		}
	}
	
	void p_store ()
	{
		// back_scene is updated even when ready blocks the load.
		GameManager.Instance.back_scene = Application.loadedLevelName;
		if (ready) {
			Application.LoadLevel ("store");
		}
	}
	
	void Update ()
	{
		
	}
	
	IEnumerator cash_up (int price)
	{
		ready = false;       

		// Cash is read once here, and the saved result is this value minus price, whatever happens
		// to CASH_IN_HAND during the count.
		var total = PlayerPrefs.GetFloat ("CASH_IN_HAND");
		

		// Shows one dollar less per step and yields on every third step. With total 200 and price
		// 20 it shows 199 down to 180 across 7 yields, then saves 180.
		for (var a=0; a<price; a++) {
			if (a % 3 == 0)
				yield return new WaitForSeconds (0.000001f);
			balance.text = (total - (a + 1)).ToString () + "$";			
		}
		
		total = total - price;
		PlayerPrefs.SetFloat ("CASH_IN_HAND", total);
		balance.text = PlayerPrefs.GetFloat ("CASH_IN_HAND").ToString () + "$";
		
		ready = true;
	}
}
