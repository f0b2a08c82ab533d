// Stand-in for the ad networks' plugins: shared playback of placeholder ads and the tests' reset (plain stand-in).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdSdks
{
	// A placeholder ad plays this many seconds of unscaled time in the player loop.
	public const float AdSeconds = 1f;

	static readonly List<Action> playing = new List<Action>();

	internal static void Play(Action finished)
	{
		float elapsed = 0f;
		Action updater = null;
		updater = () =>
		{
			elapsed += Time.unscaledDeltaTime;
			if (elapsed < AdSeconds - 0.001f)
				return;
			PlayerLoop.RemoveUpdater(updater);
			playing.Remove(updater);
			finished();
		};
		playing.Add(updater);
		PlayerLoop.AddUpdater(updater);
	}

	// Tests: drops ads still playing, clears what every SDK recorded and its subscribers, switches ads back on.
	public static void Reset()
	{
		foreach (var updater in playing)
			PlayerLoop.RemoveUpdater(updater);
		playing.Clear();
		AdColony.Reset();
		AdMob.Reset();
		FlurryAndroid.Reset();
		FlurryAndroidManager.Reset();
		Upsight.Reset();
		UpsightManager.Reset();
		Vungle.Reset();
	}
}
