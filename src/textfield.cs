/*
 * Name-entry screen: the Button object is shown only while the input field has text; next saves it
 * as USER_NAME and loads bank3, and back loads bank1.
 */
using UnityEngine;
using UnityEngine.UI;


public class textfield : MonoBehaviour {
	
	public InputField  name;
	private GameObject button;
	// Use this for initialization
	void Start () {
		button=GameObject.Find("Button");
	}
	
	public void next() {
		PlayerPrefs.SetString ("USER_NAME", name.text);
		Application.LoadLevel("bank3");
	}

	public void back() {
		Application.LoadLevel("bank1");
	}
	// Update is called once per frame
	void Update () {
		Debug.Log("asdasdasdasdasdasdas"+name.text);
		if (name.text.Length!=0) {
			button.SetActive(true);
		} else {
			button.SetActive(false);
		}
	}
}
