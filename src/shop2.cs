/*
 * Runs an ice shop screen with the same confirm-and-buy flow as the snack shop, over 30 items in
 * three rows of ten. Start finds the notices and the three row-start items, makeItems clones and
 * prices the rest, and each button carries its 1-based number to sale. okay passes the pending
 * item through saleC's cash check to findIndex, which saves id_price into a free ice slot and
 * starts cash_up. The shared ready flag blocks dialogs and scene changes until cash_up has saved
 * the new cash.
 */
using UnityEngine;
using System.Collections;

public class shop2: MonoBehaviour {
	
	public GameObject temp1;
	/// <summary>
	/// Index n is item n+1. Indexes 0, 10 and 20 come from the scene; the rest are clones.
	/// </summary>
	public GameObject[]  rack1 = new GameObject[30];
	public GameObject dial1;
	public bool ok1;
	public tk2dTextMesh balance;
	/// <summary>
	/// dialog codes 1, 2 and 3 show these as sold, not enough cash and no free slot.
	/// </summary>
	private GameObject dia_sold, dia_money, dia_limit;
	/// <summary>
	/// item_type = 2 marks the ice branch. slot_index persists across purchases.
	/// </summary>
	int num_item, item_type, slot_index;
	/// <summary>
	/// For example, item 12 (index 11, price 50) saves as "i12_50".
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
		// Row anchors must exist before makeItems clones them and reads their positions.
		rack1 [0] = GameObject.Find ("i1");
		rack1 [10] = GameObject.Find ("i11");
		rack1 [20] = GameObject.Find ("i21");
		
		makeItems ();
	}
	
	/// <summary>
	/// Clones each anchor nine times at 0.73-unit steps. The object name and the sprite name match:
	/// in row 3, i = 4 gives "i25", stored at rack1[24].
	/// </summary>
	void makeItems()
	{
		for (int i = 1; i < 10; i++) 
		{
			temp1 = Instantiate(GameObject.Find("i1"), new Vector3(GameObject.Find("i1").transform.position.x + (i * 0.73f), GameObject.Find("i1").transform.position.y, 0f), Quaternion.identity) as GameObject;
			temp1.name = "i" + (i + 1);
			temp1.transform.parent = GameObject.Find("Items1").transform;
			temp1.GetComponent<tk2dSprite> ().SetSprite (temp1.GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("i" + (i + 1)));
			rack1 [i] = temp1;
		}
		
		
		for (int i = 1; i < 10; i++) 
		{
			temp1 = Instantiate(GameObject.Find("i11"), new Vector3(GameObject.Find("i11").transform.position.x + (i * 0.73f), GameObject.Find("i11").transform.position.y, 0f), Quaternion.identity) as GameObject;
			temp1.name = "i" + (i + 11);
			temp1.transform.parent = GameObject.Find("Items1").transform;
			temp1.GetComponent<tk2dSprite> ().SetSprite (temp1.GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("i" + (i + 11)));
			rack1 [i + 10] = temp1;
		}
		
		
		for (int i = 1; i < 10; i++) 
		{
			temp1 = Instantiate(GameObject.Find("i21"), new Vector3(GameObject.Find("i21").transform.position.x + (i * 0.73f), GameObject.Find("i21").transform.position.y, 0f), Quaternion.identity) as GameObject;
			temp1.name = "i" + (i + 21);
			temp1.transform.parent = GameObject.Find("Items1").transform;
			temp1.GetComponent<tk2dSprite> ().SetSprite (temp1.GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("i" + (i + 21)));
			rack1 [i + 20] = temp1;
		}
		// Prices fall by row: indexes 0–9 cost 100, 10–19 cost 50, and 20–29 cost 20.
		for (int i = 0; i < 30; i++) 
		{
			rack1[i].AddComponent<items_detail>();
			rack1[i].GetComponent<items_detail>().type="ice";
			rack1[i].GetComponent<items_detail>().price=100;
			
			if(i>=10)
			{
				rack1[i].GetComponent<items_detail>().price-=50;
			}
			if(i>=20)
			{
				rack1[i].GetComponent<items_detail>().price-=30;
			}
			
			rack1[i].GetComponent<items_detail>().id="i"+(i+1);
			rack1[i].AddComponent<jelly_effect>();
			rack1[i].AddComponent<tk2dButton>();
			rack1[i].GetComponent<tk2dButton> ().targetObject = GameObject.Find("Main");
			rack1[i].GetComponent<tk2dButton> ().ActionUp = "sale";
			// 1-based to match sale's rack1[num-1].
			rack1[i].GetComponent<tk2dButton>().itemNumber = i+1;
		}
	}
	
	void sale(int num)
	{
		
		// Only items typed "ice" set item_type and the id_price string to save.
		if(rack1[num-1].GetComponent<items_detail>().type=="ice")
		{
			item_type=2;
			id_price=rack1[num-1].GetComponent<items_detail>().id;
			id_price+=("_"+rack1[num-1].GetComponent<items_detail>().price);
			
		}
		
		
		
		// Ignored while cash_up runs, so num_item stays fixed for the pending charge.
		if(ready)
		{
			dial1.SetActive (true);
			
			num_item = num;
		}
		
	}
	
	/// <summary>
	/// iTween completion callback; it hides the notices and moves them back to one start point for
	/// the next slide.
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
	/// Hides every notice and stops its tween before showing the one for code i. Codes other than
	/// 1–3 show nothing.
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
	/// A float cash of 49.5 fails for a price-50 item and shows notice 2. ok1 is cleared in both
	/// cases.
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
	/// Scans ice slots from slot_index up to 9. The first "0" slot receives id_price; if none is
	/// found, the no-room notice shows.
	/// </summary>
	void findIndex(int num)
	{
		
		
		if(item_type==2)
		{
			// "0" marks a free saved slot.
			if(PlayerPrefs.GetString(AppConstants.store_ice_items[slot_index])=="0")
			{
				Debug.Log("item sold successfully");
				dialog(1);
				GameObject.Find ("Main").GetComponent<s0_particles>().play1();
				// The slot is saved at once; the cash is saved only when this coroutine finishes.
				StartCoroutine(cash_up(rack1[num-1].GetComponent<items_detail>().price));
				Debug.Log("saved");
				
				
				PlayerPrefs.SetString(AppConstants.store_ice_items[slot_index],id_price);
				Debug.Log(PlayerPrefs.GetString(AppConstants.store_ice_items[slot_index]));
				Debug.Log("at  "+slot_index);
			}
			else
			{
				// Stops the scan at slot 9. Once slot_index reaches 9 and that slot is taken,
				// every later purchase shows notice 3.
				if(slot_index<9)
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
	/// Closes the dialog without clearing the pending item.
	/// </summary>
	void cancel()
	{
		dial1.SetActive (false);
	}
	/// <summary>
	/// The purchase proceeds only when item_type is 2.
	/// </summary>
	void okay()
	{
		ok1 = true;
		if(item_type==2)
		{
			saleC(num_item);
		}
		dial1.SetActive (false);
	}
	/// <summary>
	/// Blocked during cash_up so the new cash is saved before leaving.
	/// </summary>
	void p_main()
	{
		if(ready)
			Application.LoadLevel ("scroll1");
	}
	void p_store()
	{
		// Set even when ready blocks the load.
		GameManager.Instance.back_scene=Application.loadedLevelName;
		if(ready)
			Application.LoadLevel ("store");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	
	/// <summary>
	/// Counts the display down 1 per step, yielding every third step. For price 100 that is 34
	/// yields. The cash is saved only at the end, and setting ready re-enables input.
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
		// The display already reads total-price; the saved value is then read back to show it
		// exactly.
		total -= price;
		
		PlayerPrefs.SetFloat ("CASH_IN_HAND", total);
		
		balance.text = PlayerPrefs.GetFloat ("CASH_IN_HAND").ToString () + "$";
		ready=true;
	}
	
}
