// Stand-in for the AdColony ad SDK (plain stand-in: placeholder rewarded videos).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
	public static bool adsAvailable = true;
	// The reward name the network reports for a zone; the zone id when none is set.
	public static Dictionary<string, string> rewardNames = new Dictionary<string, string>();
	public static Action<bool, string, int> OnV4VCResult;
	public static List<string> shownZones = new List<string>();

	static readonly HashSet<string> readyZones = new HashSet<string>();

	public static void Configure(string version, string appId, params string[] zoneIds)
	{
		Debug.Log("AdColony: Configure " + appId);
		foreach (var zone in zoneIds)
			readyZones.Add(zone);
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return adsAvailable && readyZones.Contains(zoneId);
	}

	public static void ShowV4VC(bool popup, string zoneId)
	{
		Debug.Log("AdColony: ShowV4VC " + zoneId);
		if (!IsVideoAvailable(zoneId))
			return;
		readyZones.Remove(zoneId);
		shownZones.Add(zoneId);
		AdSdks.Play(() =>
		{
			readyZones.Add(zoneId);
			string name;
			if (!rewardNames.TryGetValue(zoneId, out name))
				name = zoneId;
			if (OnV4VCResult != null)
				OnV4VCResult(true, name, 1);
		});
	}

	internal static void Reset()
	{
		adsAvailable = true;
		rewardNames.Clear();
		OnV4VCResult = null;
		shownZones.Clear();
		readyZones.Clear();
	}
}
