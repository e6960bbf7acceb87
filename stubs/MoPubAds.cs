// Plain stand-in for the MoPub ad SDK: shows no ad, writes one line of what it was asked.
using UnityEngine;

public static class MoPubAds {
	public static string _interstitialOnGpEndId = "interstitialOnGpEnd";

	public static void loadAd(string adUnitId) { Debug.Log("MoPubAds: load ad " + adUnitId + " (no ad shown)"); }

	public static void hideBanner() { Debug.Log("MoPubAds: hide banner"); }
}
