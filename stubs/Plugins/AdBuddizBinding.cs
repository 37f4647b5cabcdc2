// Stand-in for the AdBuddiz SDK's AdBuddizBinding (the interstitial network): no ad network here,
// showAd only counts the ads it was asked to show.
public static class AdBuddizBinding
{
	public static int ShownAds;

	public static void showAd()
	{
		ShownAds++;
		UnityEngine.Debug.Log("AdBuddiz: ad shown (" + ShownAds + ")");
	}
}
