// A stand-in for the ad networks' SDK, not the SDK: no ad is fetched or shown, the request is printed.
public static class AdsNetwork
{
	public static void ShowNonIncentiveAd(string network)
	{
		System.Console.WriteLine("ad " + network);
	}
}
