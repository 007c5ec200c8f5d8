// Stand-in for the game's ads and rating service, which is not rebuilt: it writes to the log what
// it would have shown.
using UnityEngine;

public class AdsHandler
{
	public static readonly AdsHandler Instance = new AdsHandler ();

	public void ShowLeadboltAlert () => Debug.Log ("ads stand-in: the Leadbolt alert would show here");

	public void RateUs () => Debug.Log ("rating stand-in: the rating page would open here");
}
