// Stand-in for the Flurry Android plugin (plain stand-in: placeholder video ads per space, logged events recorded).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum FlurryAdPlacement { InterstitialOnExit }

public static class FlurryAndroidManager
{
	public static event Action<string> onVideoCompletedEvent;
	public static event Action<string> adAvailableForSpaceEvent;
	public static event Action<string> spaceDidReceiveAdEvent;
	public static event Action<string> adNotAvailableForSpaceEvent;
	public static event Action<string> spaceDidFailToReceiveAdEvent;

	internal static void SpaceReceived(string space) { if (spaceDidReceiveAdEvent != null) spaceDidReceiveAdEvent(space); }
	internal static void SpaceFailed(string space) { if (spaceDidFailToReceiveAdEvent != null) spaceDidFailToReceiveAdEvent(space); }
	internal static void SpaceNotAvailable(string space) { if (adNotAvailableForSpaceEvent != null) adNotAvailableForSpaceEvent(space); }
	internal static void VideoCompleted(string space) { if (onVideoCompletedEvent != null) onVideoCompletedEvent(space); }

	internal static void Reset()
	{
		onVideoCompletedEvent = null;
		adAvailableForSpaceEvent = null;
		spaceDidReceiveAdEvent = null;
		adNotAvailableForSpaceEvent = null;
		spaceDidFailToReceiveAdEvent = null;
	}
}

public static class FlurryAndroid
{
	public class LoggedEvent
	{
		public string name;
		public Dictionary<string, string> parameters;
		public bool timed;
		public bool ended;
	}

	public static bool adsAvailable = true;
	public static string apiKey;
	public static List<LoggedEvent> events = new List<LoggedEvent>();
	public static List<string> shownSpaces = new List<string>();

	static readonly HashSet<string> readySpaces = new HashSet<string>();

	/// <summary>
	/// Crash reporting and test-ad flags are ignored in this stub.
	/// </summary>
	public static void onStartSession(string key, bool enableCrashReporting, bool enableTestAds)
	{
		Debug.Log("Flurry: onStartSession");
		apiKey = key;
	}

	/// <summary>
	/// The result event fires before this returns in this stub, unlike Flurry, which fetches the ad
	/// over the network and reports later.
	/// </summary>
	public static void fetchAdsForSpace(string space, FlurryAdPlacement placement)
	{
		Debug.Log("Flurry: fetchAdsForSpace " + space);
		if (adsAvailable)
		{
			readySpaces.Add(space);
			FlurryAndroidManager.SpaceReceived(space);
		}
		else
		{
			FlurryAndroidManager.SpaceFailed(space);
		}
	}

	public static void displayAd(string space, FlurryAdPlacement placement, long timeout)
	{
		Debug.Log("Flurry: displayAd " + space);
		if (!adsAvailable || !readySpaces.Remove(space))
		{
			FlurryAndroidManager.SpaceNotAvailable(space);
			return;
		}
		shownSpaces.Add(space);
		AdSdks.Play(() => FlurryAndroidManager.VideoCompleted(space));
	}

	public static void logEvent(string eventName) { Log(eventName, null, false, false); }
	public static void logEvent(string eventName, Dictionary<string, string> parameters) { Log(eventName, parameters, false, false); }
	public static void logEvent(string eventName, bool isTimed) { Log(eventName, null, isTimed, false); }
	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed) { Log(eventName, parameters, isTimed, false); }
	public static void endTimedEvent(string eventName) { Log(eventName, null, true, true); }
	public static void endTimedEvent(string eventName, Dictionary<string, string> parameters) { Log(eventName, parameters, true, true); }

	/// <summary>
	/// Events are only kept in the events list in this stub and are not sent to Flurry's analytics
	/// service.
	/// </summary>
	static void Log(string eventName, Dictionary<string, string> parameters, bool timed, bool ended)
	{
		Debug.Log("Flurry: " + (ended ? "endTimedEvent " : "logEvent ") + eventName);
		events.Add(new LoggedEvent { name = eventName, parameters = parameters, timed = timed, ended = ended });
	}

	internal static void Reset()
	{
		adsAvailable = true;
		apiKey = null;
		events.Clear();
		shownSpaces.Clear();
		readySpaces.Clear();
	}
}
