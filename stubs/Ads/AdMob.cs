// Stand-in for the AdMob ad plugin (plain stand-in: placeholder interstitials, banners recorded).
using UnityEngine;

public enum AdMobLocation { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public enum AdMobBanner { Phone, Tablet, SmartBanner }

public static class AdMob
{
	public static bool adsAvailable = true;
	public static bool bannerShown;
	public static AdMobBanner bannerType;
	public static AdMobLocation bannerLocation;
	public static int bannersCreated;
	public static int interstitialsShown;
	public static bool interstitialPlaying;

	static bool interstitialLoaded;

	/// <summary>
	/// The ad unit ids are ignored in this stub, and loading succeeds at once whenever adsAvailable
	/// is set. The plugin loads its interstitial from the network asynchronously.
	/// </summary>
	public static void requestInterstital(string androidId, string iosId)
	{
		Debug.Log("AdMob: requestInterstital");
		if (adsAvailable)
			interstitialLoaded = true;
	}

	public static bool isInterstitalReady()
	{
		return adsAvailable && interstitialLoaded;
	}

	public static void displayInterstital()
	{
		Debug.Log("AdMob: displayInterstital");
		if (!isInterstitalReady())
			return;
		interstitialLoaded = false;
		interstitialsShown++;
		interstitialPlaying = true;
		AdSdks.Play(() => interstitialPlaying = false);
	}

	public static void createBanner(string iosId, string androidId, AdMobBanner type, AdMobLocation location)
	{
		Debug.Log("AdMob: createBanner " + type + " " + location);
		if (!adsAvailable)
			return;
		bannerShown = true;
		bannerType = type;
		bannerLocation = location;
		bannersCreated++;
	}

	public static void destroyBanner()
	{
		Debug.Log("AdMob: destroyBanner");
		bannerShown = false;
	}

	internal static void Reset()
	{
		adsAvailable = true;
		bannerShown = false;
		bannerType = default(AdMobBanner);
		bannerLocation = default(AdMobLocation);
		bannersCreated = 0;
		interstitialsShown = 0;
		interstitialPlaying = false;
		interstitialLoaded = false;
	}
}
