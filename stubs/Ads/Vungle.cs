// Stand-in for the Vungle ad SDK (plain stand-in: one placeholder video, cached at init and again after each play).
using System;
using UnityEngine;

public static class Vungle
{
	public static bool adsAvailable = true;
	public static int adsPlayed;
	// Host: the share of the video the viewer watches before closing it.
	public static double watchedShare = 1;

	public static event Action<double, double> onAdViewedEvent;

	static bool initialized;
	static bool playing;

	public static void init(string androidAppId, string iosAppId)
	{
		Debug.Log("Vungle: init");
		initialized = true;
	}

	public static bool isAdvertAvailable()
	{
		return initialized && adsAvailable && !playing;
	}

	public static void playAd(bool incentivized, string user)
	{
		Debug.Log("Vungle: playAd");
		if (!isAdvertAvailable())
			return;
		playing = true;
		adsPlayed++;
		AdSdks.Play(() =>
		{
			playing = false;
			if (onAdViewedEvent != null)
				onAdViewedEvent(watchedShare * AdSdks.AdSeconds, AdSdks.AdSeconds);
		});
	}

	internal static void Reset()
	{
		adsAvailable = true;
		adsPlayed = 0;
		watchedShare = 1;
		onAdViewedEvent = null;
		initialized = false;
		playing = false;
	}
}
