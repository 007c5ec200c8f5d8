/*
 * Runs a snack shop screen: it builds a grid of 25 item buttons, asks the player to confirm a
 * pick, then charges the saved cash and records the item in the first free saved snack slot. Start
 * finds the three notice objects and the five row-start items, then makeItems clones the rest and
 * attaches price, id and button data. Each button carries its 1-based number; sale opens the
 * confirm dialog, okay passes the pending number to saleC, which checks cash and calls findIndex,
 * and findIndex saves the slot and starts cash_up. The ready flag stays false while cash_up runs,
 * which blocks new dialogs and scene changes.
 */
using UnityEngine;
using System.Collections;

public class shop1: MonoBehaviour {
	
	public GameObject temp1;
	/// <summary>
	/// Index n holds item n+1. Indexes 0, 5, 10, 15 and 20 are scene objects found in Start;
	/// makeItems fills the other 20 with clones.
	/// </summary>
	public GameObject[]  rack1 = new GameObject[25];
	public GameObject dial1;
	public bool ok1;
	public tk2dTextMesh balance;
	/// <summary>
	/// Notices used by dialog: "soldz" is code 1 (sold), "soldz3" is code 2 (not enough cash),
	/// "soldz2" is code 3 (no free slot).
	/// </summary>
	private GameObject dia_sold, dia_money, dia_limit;
	/// <summary>
	/// num_item is the 1-based item number awaiting confirmation. item_type selects the shop branch
	/// (1 = snack). slot_index is the slot scan position and is never reset, so each scan resumes
	/// where the last one stopped.
	/// </summary>
	int num_item, item_type, slot_index;
	/// <summary>
	/// Value written to the save slot, built as id + "_" + price. Item 7 (index 6, price 40) gives
	/// "c7_40".
	/// </summary>
	string id_price;
	bool ready=true;
	
	
	// Use this for initialization
	void Start () 
	{
		dia_sold =GameObject.Find ("soldz");
		dia_money =GameObject.Find ("soldz3");
		dia_limit =GameObject.Find ("soldz2");
		dia_sold.SetActive(false);
		dia_money.SetActive(false);
		dia_limit.SetActive(false);
		GameManager.Instance.back_scene=Application.loadedLevelName;
		dial1.SetActive (false);
		balance.text =  PlayerPrefs.GetFloat ("CASH_IN_HAND").ToString () + "$";
		
		// These five anchors must be found before makeItems, because it clones them and reads
		// their positions.
		rack1 [0] = GameObject.Find ("i1");
		rack1 [5] = GameObject.Find ("i6");
		rack1 [10] = GameObject.Find ("i11");
		rack1 [15] = GameObject.Find ("i16");
		rack1 [20] = GameObject.Find ("i21");
		
		makeItems ();
	}
	
	/// <summary>
	/// num is 1-based, so rack1[num-1] is the tapped item.
	/// </summary>
	void sale(int num)
	{
		
		if(rack1[num-1].GetComponent<items_detail>().type=="snack")
		{
			item_type=1;
			id_price=rack1[num-1].GetComponent<items_detail>().id;
			id_price+=("_"+rack1[num-1].GetComponent<items_detail>().price);
			
		}
		
		
		
		if(ready)
		{
			dial1.SetActive (true);
			
			num_item = num;
		}
		
	}
	
	/// <summary>
	/// Called by iTween when a notice finishes sliding; num is always 1 from oncompleteparams.
	/// Moving all three notices back to one start point lets the next MoveTo slide from the same
	/// place.
	/// </summary>
	void sold_dia_false(int num)
	{
		
		
		Debug.Log (num);
		dia_sold.SetActive (false);
		dia_money.SetActive (false);
		dia_limit.SetActive (false);
		
		dia_sold.transform.position =new Vector3(-3.829562f,-3f,-0.6f);
		dia_money.transform.position = new Vector3(-3.829562f,-3f,-0.6f);
		dia_limit.transform.position = new Vector3(-3.829562f,-3f,-0.6f);
	}
	
	
	/// <summary>
	/// Stopping every tween and hiding every notice first means only one notice is visible at a
	/// time. Each code slides its notice to x = 8 after its own delay (1, 3.2 or 1.5 s). Any other
	/// value leaves all of them hidden.
	/// </summary>
	void dialog(int i)
	{
		iTween.Stop (dia_sold);
		iTween.Stop (dia_money);
		iTween.Stop (dia_limit);
		dia_sold.SetActive (false);
		dia_money.SetActive (false);
		dia_limit.SetActive (false);
		if (i == 1) 
		{
			dia_sold.SetActive (true);
			iTween.MoveTo (dia_sold, iTween.Hash ("x", 8.0f, "speed", 10.0f, "delay", 1.0f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "sold_dia_false", "oncompleteparams", 1, "oncompletetarget", this.gameObject));
			
		}
		if (i == 2) {
			dia_money.SetActive (true);
			iTween.MoveTo (dia_money, iTween.Hash ("x", 8.0f, "speed", 10.0f, "delay", 3.2f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "sold_dia_false", "oncompleteparams", 1, "oncompletetarget", this.gameObject));
		}
		if (i == 3) {
			dia_limit.SetActive (true);
			iTween.MoveTo (dia_limit, iTween.Hash ("x", 8.0f, "speed", 10.0f, "delay", 1.5f, "easetype", iTween.EaseType.easeInBack, "oncomplete", "sold_dia_false", "oncompleteparams", 1, "oncompletetarget", this.gameObject));
		}
		
		
	}
	
	/// <summary>
	/// Compares the saved float cash with the int price, so equal amounts are enough: cash 40 buys
	/// a price-40 item. ok1 is cleared on both branches.
	/// </summary>
	void saleC(int num)
	{
		
		if (PlayerPrefs.GetFloat ("CASH_IN_HAND") >= rack1 [num - 1].GetComponent<items_detail> ().price) 
		{
			findIndex(num);
		} 
		else 
		{
			dialog(2);
		}
		ok1 = false;
	}
	/// <summary>
	/// Scans the saved cafe slots recursively, starting at slot_index, and treats "0" as free. If
	/// slots 0–2 are taken and slot_index is 0, it recurses three times and saves at slot 3. If
	/// slot 6 is taken when slot_index is 6, notice 3 shows and slot_index stays at 6.
	/// </summary>
	void findIndex(int num)
	{
		
		
		
		if(item_type==1)
		{
			if(PlayerPrefs.GetString(AppConstants.store_cafe_items[slot_index])=="0")
			{
				
				dialog(1);
				GameObject.Find ("Main").GetComponent<s0_particles>().play1();
				// The slot is written at once, but the cash is saved only when this coroutine
				// finishes over later frames.
				StartCoroutine(cash_up(rack1[num-1].GetComponent<items_detail>().price));
				Debug.Log("saved");
				
				
				PlayerPrefs.SetString(AppConstants.store_cafe_items[slot_index],id_price);
				Debug.Log(PlayerPrefs.GetString(AppConstants.store_cafe_items[slot_index]));
				Debug.Log("at  "+slot_index);
			}
			else
			{
				if(slot_index<6)
				{
					Debug.Log("not find");
					slot_index++;
					findIndex(num);
				}
				else
				{
					
					dialog(3);
					
					
				}
			}
		}
	}
	
	/// <summary>
	/// Closes the dialog but leaves num_item and item_type as they are.
	/// </summary>
	void cancel()
	{
		dial1.SetActive (false);
	}
	/// <summary>
	/// Only snack purchases (item_type 1) go on to saleC; the dialog closes either way.
	/// </summary>
	void okay()
	{
		ok1 = true;
		if(item_type==1)
		{
			saleC(num_item);
		}
		dial1.SetActive (false);
	}
	/// <summary>
	/// Blocked while ready is false, so the scene isn't left before cash_up saves the new cash.
	/// </summary>
	void p_main()
	{
		if(ready)
			Application.LoadLevel ("scroll1");
	}
	void p_store()
	{
		// back_scene is set even when ready blocks the load.
		GameManager.Instance.back_scene=Application.loadedLevelName;
		if(ready)
			Application.LoadLevel ("store");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	
	/// <summary>
	/// Counts the display down by 1 per step and yields on every third step. Price 20 yields at i =
	/// 0, 3, …, 18, which is 7 times, and shows total-1 through total-20. The final text is read
	/// back from PlayerPrefs after the save.
	/// </summary>
	IEnumerator cash_up(int price)
	{
		ready = false;
		float total = PlayerPrefs.GetFloat ("CASH_IN_HAND");
		for (int i=0; i<price; i++) 
		{
			
			if(i%3==0)
				yield return new WaitForSeconds(0.000001f);
			balance.text= (total - (i+1)).ToString () + "$";
			
			
		}
		total -= price;
		
		PlayerPrefs.SetFloat ("CASH_IN_HAND", total);
		
		balance.text = PlayerPrefs.GetFloat ("CASH_IN_HAND").ToString () + "$";
		ready=true;
	}
	
	/// <summary>
	/// Builds five rows by cloning each row anchor four times to its right. Rows 1–3 step 1.01
	/// units, row 4 steps 0.53 and row 5 steps 0.55. The name and sprite both use the item number:
	/// in row 2, i = 3 gives "i9", sprite "c9", stored at rack1[8].
	/// </summary>
	void makeItems()
	{
		for (int i = 1; i < 5; i++) 
		{
			temp1 = Instantiate(GameObject.Find("i1"), new Vector3(GameObject.Find("i1").transform.position.x + (i * 1.01f), GameObject.Find("i1").transform.position.y, 0f), Quaternion.identity) as GameObject;
			temp1.name = "i" + (i + 1);
			temp1.transform.parent = GameObject.Find("Items1").transform;
			temp1.GetComponent<tk2dSprite> ().SetSprite (temp1.GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("c" + (i + 1)));
			rack1 [i] = temp1;
			
			Debug.Log("this iff");
		}
		
		for (int i = 1; i < 5; i++) 
		{
			temp1 = Instantiate(GameObject.Find("i6"), new Vector3(GameObject.Find("i6").transform.position.x + (i * 1.01f), GameObject.Find("i6").transform.position.y, 0f), Quaternion.identity) as GameObject;
			temp1.name = "i" + (i + 6);
			temp1.transform.parent = GameObject.Find("Items1").transform;
			temp1.GetComponent<tk2dSprite> ().SetSprite (temp1.GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("c" + (i + 6)));
			rack1 [i + 5] = temp1;
			
			Debug.Log("this iff");
		}
		for (int i = 1; i < 5; i++) 
		{
			temp1 = Instantiate(GameObject.Find("i11"), new Vector3(GameObject.Find("i11").transform.position.x + (i * 1.01f), GameObject.Find("i11").transform.position.y, 0f), Quaternion.identity) as GameObject;
			temp1.name = "i" + (i + 11);
			temp1.transform.parent = GameObject.Find("Items1").transform;
			temp1.GetComponent<tk2dSprite> ().SetSprite (temp1.GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("c" + (i + 11)));
			rack1 [i + 10] = temp1;
		}
		for (int i = 1; i < 5; i++) 
		{
			temp1 = Instantiate(GameObject.Find("i16"), new Vector3(GameObject.Find("i16").transform.position.x + (i * 0.53f), GameObject.Find("i16").transform.position.y, 0f), Quaternion.identity) as GameObject;
			temp1.name = "i" + (i + 16);
			temp1.transform.parent = GameObject.Find("Items1").transform;
			temp1.GetComponent<tk2dSprite> ().SetSprite (temp1.GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("c" + (i + 16)));
			rack1 [i + 15] = temp1;
		}
		for (int i = 1; i < 5; i++) 
		{
			temp1 = Instantiate(GameObject.Find("i21"), new Vector3(GameObject.Find("i21").transform.position.x + (i * 0.55f), GameObject.Find("i21").transform.position.y, 0f), Quaternion.identity) as GameObject;
			temp1.name = "i" + (i + 21);
			temp1.transform.parent = GameObject.Find("Items1").transform;
			temp1.GetComponent<tk2dSprite> ().SetSprite (temp1.GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("c" + (i + 21)));
			rack1 [i + 20] = temp1;
		}
		
		
		
		// Cumulative adjustments give a price per row: indexes 0–4 cost 20, 5–9 cost 40, 10–14
		// cost 100, 15–19 cost 50, and 20–24 cost 80.
		for (int i = 0; i < 25; i++) 
		{
			rack1[i].AddComponent<items_detail>();
			rack1[i].GetComponent<items_detail>().type="snack";
			rack1[i].GetComponent<items_detail>().price=20;
			
			if(i>=5)
			{
				rack1[i].GetComponent<items_detail>().price+=20;
			}
			if(i>=10)
			{
				rack1[i].GetComponent<items_detail>().price+=60;
			}
			if(i>=15)
			{
				rack1[i].GetComponent<items_detail>().price-=50;
			}
			if(i>=20)
			{
				rack1[i].GetComponent<items_detail>().price+=30;
			}
			
			
			rack1[i].GetComponent<items_detail>().id="c"+(i+1);
			rack1[i].AddComponent<jelly_effect>();
			rack1[i].AddComponent<tk2dButton>();
			rack1[i].GetComponent<tk2dButton> ().targetObject = GameObject.Find("Main");
			rack1[i].GetComponent<tk2dButton> ().ActionUp = "sale";
			// 1-based so that it matches sale's num-1 lookup.
			rack1[i].GetComponent<tk2dButton>().itemNumber = i+1;
		}
	}
	
}
