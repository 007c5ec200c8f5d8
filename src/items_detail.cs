using UnityEngine;

/// <summary>
/// Set on every shop item by makeItems. type picks the shop's branch, id names the item's sprite
/// and price is in $.
/// </summary>
public class items_detail : MonoBehaviour
{
	public string type;
	public string id;
	public int price;
}
