// Stand-in for the Upsight plugin (plain stand-in: placeholder content per placement, rewards as the host sets them).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UpsightReward
{
	public string name;
}

public static class UpsightManager
{
	public static event Action<string> contentPreloadSucceededEvent;
	public static event Action<string, string> contentPreloadFailedEvent;
	public static event Action<UpsightReward> unlockedRewardEvent;

	internal static void PreloadSucceeded(string placement) { if (contentPreloadSucceededEvent != null) contentPreloadSucceededEvent(placement); }
	internal static void PreloadFailed(string placement, string error) { if (contentPreloadFailedEvent != null) contentPreloadFailedEvent(placement, error); }
	internal static void RewardUnlocked(UpsightReward reward) { if (unlockedRewardEvent != null) unlockedRewardEvent(reward); }

	internal static void Reset()
	{
		contentPreloadSucceededEvent = null;
		contentPreloadFailedEvent = null;
		unlockedRewardEvent = null;
	}
}

public static class Upsight
{
	public static bool adsAvailable = true;
	// The reward a placement's content unlocks once watched, as the network is set up; none when missing.
	public static Dictionary<string, string> placementRewards = new Dictionary<string, string>();
	public static bool pushRegistered;
	public static int appOpenRequests;
	public static List<string> shownPlacements = new List<string>();

	/// <summary>
	/// Only logs in this stub. The tokens and project number are ignored, whereas Upsight starts
	/// its session with them.
	/// </summary>
	public static void init(string appToken, string appSecret, string gcmProjectNumber)
	{
		Debug.Log("Upsight: init");
	}

	public static void registerForPushNotifications()
	{
		Debug.Log("Upsight: registerForPushNotifications");
		pushRegistered = true;
	}

	public static void requestAppOpen()
	{
		Debug.Log("Upsight: requestAppOpen");
		appOpenRequests++;
	}

	/// <summary>
	/// Reports the result before returning in this stub, whereas Upsight loads the content over the
	/// network first.
	/// </summary>
	public static void preloadContentRequest(string placement, Dictionary<string, object> customData)
	{
		Debug.Log("Upsight: preloadContentRequest " + placement);
		if (adsAvailable)
			UpsightManager.PreloadSucceeded(placement);
		else
			UpsightManager.PreloadFailed(placement, "no content");
	}

	public static void sendContentRequest(string placement, bool showsOverlayImmediately, bool shouldAnimate, Dictionary<string, object> customData)
	{
		Debug.Log("Upsight: sendContentRequest " + placement);
		if (!adsAvailable)
			return;
		shownPlacements.Add(placement);
		AdSdks.Play(() =>
		{
			string reward;
			if (placementRewards.TryGetValue(placement, out reward))
				UpsightManager.RewardUnlocked(new UpsightReward { name = reward });
		});
	}

	internal static void Reset()
	{
		adsAvailable = true;
		placementRewards.Clear();
		pushRegistered = false;
		appOpenRequests = 0;
		shownPlacements.Clear();
	}
}
