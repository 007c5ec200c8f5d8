/// <summary>
/// PlayerPrefs keys of the player's owned-item slots: 7 cafe, 10 ice-cream and 4 toy. Each slot
/// holds "0" when free, else "id_price".
/// </summary>
public static class AppConstants
{
	public static readonly string[] store_cafe_items = { "CAFE_ITEM_1", "CAFE_ITEM_2", "CAFE_ITEM_3", "CAFE_ITEM_4", "CAFE_ITEM_5", "CAFE_ITEM_6", "CAFE_ITEM_7" };
	public static readonly string[] store_ice_items = { "ICE_ITEM_1", "ICE_ITEM_2", "ICE_ITEM_3", "ICE_ITEM_4", "ICE_ITEM_5", "ICE_ITEM_6", "ICE_ITEM_7", "ICE_ITEM_8", "ICE_ITEM_9", "ICE_ITEM_10" };
	public static readonly string[] store_toy_items = { "TOY_ITEM_1", "TOY_ITEM_2", "TOY_ITEM_3", "TOY_ITEM_4" };
}
