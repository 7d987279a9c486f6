// Stand-in for the ad service that the scripts call (AdManager): it shows no ad, and only says that one
// was asked for.
using UnityEngine;

public static class AdManager
{
	public static void ShowInterstitial()
	{
		Debug.Log("AdManager: interstitial asked for (stand-in: no ad is shown)");
	}
}
