/*
 * Checks the game's screens through the example's Screens host. Each test resets the shared
 * engine, lays out a scene with Begin, then drives it with Act, direct button presses or frames.
 * It reads the outcome from the returned text and from PlayerPrefs. The text starts with what
 * shows after the first frame and ends with the balance and the level, which is why the tests use
 * StartsWith, Contains and EndsWith.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one for the process, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test lays out its screen with the example's scene code and drives it as the example does.
public class JobTests
{
	/// <summary>
	/// A null file keeps PlayerPrefs in memory only, so each test starts with no saved data and
	/// Save writes nothing.
	/// </summary>
	public JobTests () => Engine.Reset (null);

	/// <summary>
	/// Picks slot keys by the owned value's first letter: "c7_40" gives the cafe keys, "i12_50" the
	/// ice keys, and anything else the toy keys.
	/// </summary>
	static string[] Slots (string owned) => owned [0] == 'c' ? AppConstants.store_cafe_items : owned [0] == 'i' ? AppConstants.store_ice_items : AppConstants.store_toy_items;

	[Fact]
	public void NameEntryShowsNextAndSavesTheName ()
	{
		Screens.Begin ("textfield");
		Assert.StartsWith ("Button on", Screens.Act ("type:Ann"));
		// bank3 is not among the example's scenes, so Run reports the request and ends the run.
		Assert.Contains ("level bank3", Screens.Act ("press:next"));
		Assert.Equal ("Ann", PlayerPrefs.GetString ("USER_NAME"));
	}

	[Fact]
	public void ClearingTheNameHidesNextAgain ()
	{
		Screens.Begin ("textfield");
		Screens.Act ("type:Ann");
		Assert.StartsWith ("Button off", Screens.Act ("type:"));
		// Find sees only active objects, so once the cleared name hides next's parent Button, Act
		// reports next as not shown.
		Assert.StartsWith ("nothing named next", Screens.Act ("press:next"));
	}

	[Theory]
	[InlineData ("shop1", "i7", "c7_40", 460)]
	[InlineData ("shop2", "i12", "i12_50", 450)]
	[InlineData ("shop3", "i20", "t20_20", 480)]
	public void AShopSellsAnItemIntoTheFirstFreeSlot (string shop, string item, string owned, float cash)
	{
		PlayerPrefs.SetFloat ("CASH_IN_HAND", 500);
		Screens.Begin (shop);
		Screens.Act ("press:" + item);
		Assert.StartsWith ("soldz shown", Screens.Act ("press:okay"));
		Assert.Equal (owned, PlayerPrefs.GetString (Slots (owned) [0]));
		Assert.Equal (cash, PlayerPrefs.GetFloat ("CASH_IN_HAND"));
	}

	[Theory]
	[InlineData ("shop1", 5, new[] { 20, 40, 100, 50, 80 })]
	[InlineData ("shop2", 10, new[] { 100, 50, 20 })]
	[InlineData ("shop3", 8, new[] { 100, 50, 20 })]
	public void EachShopPricesItsItemsByRow (string shop, int rowLength, int[] prices)
	{
		Screens.Begin (shop);
		// Worked example: in shop1, item i7 falls in row (7 - 1) / 5 = 1, so it is priced 40, and
		// a sale from 500 leaves 460.
		for (var n = 1; n <= rowLength * prices.Length; n++)
			Assert.Equal (prices [(n - 1) / rowLength], GameObject.Find ("i" + n).GetComponent<items_detail> ().price);
	}

	[Theory]
	[InlineData ("shop1", "i1", "c1_20")]
	[InlineData ("shop2", "i21", "i21_20")]
	[InlineData ("shop3", "i17", "t17_20")]
	public void AShopRefusesWithoutCashOrRoomAndSkipsTakenSlots (string shop, string item, string owned)
	{
		var slots = Slots (owned);
		PlayerPrefs.SetFloat ("CASH_IN_HAND", 10);
		Screens.Begin (shop);
		Screens.Act ("press:" + item);
		Assert.StartsWith ("soldz3 shown", Screens.Act ("press:okay"));
		Assert.Equal (10, PlayerPrefs.GetFloat ("CASH_IN_HAND"));
		Assert.All (slots, key => Assert.Equal ("0", PlayerPrefs.GetString (key)));

		PlayerPrefs.SetFloat ("CASH_IN_HAND", 500);
		PlayerPrefs.SetString (slots [0], "x1_100");
		Screens.Act ("press:" + item);
		Screens.Act ("press:okay");
		Assert.Equal (owned, PlayerPrefs.GetString (slots [1]));

		// Fills every slot between the second and the last, so the next sale finds only the last
		// slot free.
		foreach (var key in slots.Skip (2).SkipLast (1))
			PlayerPrefs.SetString (key, "x1_100");
		Screens.Act ("press:" + item);
		Screens.Act ("press:okay");
		Assert.Equal (owned, PlayerPrefs.GetString (slots.Last ()));
		Screens.Act ("press:" + item);
		Assert.StartsWith ("soldz2 shown", Screens.Act ("press:okay"));
		// Two sales at 20 each leave 500 - 40 = 460; the sale refused for lack of room takes
		// nothing.
		Assert.Equal (460, PlayerPrefs.GetFloat ("CASH_IN_HAND"));
	}

	[Fact]
	public void TheStoreShowsAnOwnedItemAndBuysItBackForHalf ()
	{
		PlayerPrefs.SetFloat ("CASH_IN_HAND", 10);
		PlayerPrefs.SetString (AppConstants.store_toy_items [1], "t5_100");
		Assert.Contains ("shelf: t2=t5 |", Screens.Begin ("store"));
		Assert.Contains ("re-sale this item in 50$ ?", Screens.Act ("press:crot2"));
		Assert.Contains ("shelf: |", Screens.Act ("press:okay"));
		Assert.Equal ("0", PlayerPrefs.GetString (AppConstants.store_toy_items [1]));
		// 10 plus half of the 100 price gives 60.
		Assert.Equal (60, PlayerPrefs.GetFloat ("CASH_IN_HAND"));

		// A second sale while the first still counts up is paid as well, and the store stays until
		// both counts end.
		PlayerPrefs.SetString (AppConstants.store_toy_items [0], "t1_100");
		PlayerPrefs.SetString (AppConstants.store_toy_items [1], "t5_50");
		Screens.Begin ("store");
		foreach (var button in new[] { "crot1", "okay", "crot2", "okay" })
			GameObject.Find (button).GetComponent<tk2dButton> ().Press ();
		for (var frame = 0; frame < 20; frame++)
			Engine.Frame (0.1f);
		Assert.EndsWith ("level store", Screens.Act ("press:p_main"));
		// 60 plus half of 100 plus half of 50 gives 135.
		Assert.Equal (135, PlayerPrefs.GetFloat ("CASH_IN_HAND"));
	}

	[Fact]
	public void AFirstRunHasFreeSlotsAndAnEmptySlotsCrossDoesNothing ()
	{
		Screens.Begin ("store");
		Assert.All (AppConstants.store_cafe_items.Concat (AppConstants.store_ice_items).Concat (AppConstants.store_toy_items), key => Assert.Equal ("0", PlayerPrefs.GetString (key)));
		// On a first run every slot holds "0", so pressing croi1 leaves dial1 shut.
		Assert.StartsWith ("dial1 shut", Screens.Act ("press:croi1"));
	}

	[Fact]
	public void TheStoreGoesBackToTheShopThatOpenedIt ()
	{
		Screens.Begin ("shop2");
		// Both levels are among the example's scenes, so Run lays each one out and ends its text
		// with that level's name.
		Assert.EndsWith ("level store", Screens.Act ("press:p_store"));
		Assert.EndsWith ("level shop2", Screens.Act ("press:p_scene"));
	}
}
