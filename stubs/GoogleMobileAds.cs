// Stand-in for the Google Mobile Ads plug-in's request and size types, which the ad service
// interfaces in src/GoogleMobileAds/Common name. The ad service is not rebuilt, and no member of
// them is called.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}

	public class AdRequest
	{
	}
}
