// Plays the example's scenes for the tests: a clean engine and clean stand-ins, then the scene loaded by name.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	// Juggler scene input: the start cutscene plays from 1 s to 2.5 s; a pan on the raised launcher serves a prop.
	public const string Started = "wait 2.6";
	public const string Serve = "drag 960 140 700 420 0.3";

	/// <summary>The cutscenes played so far, in order.</summary>
	public static string[] Cutscenes() { return Debug.lines.Where(l => l.StartsWith("Cutscene: play ")).Select(l => l.Substring(15)).ToArray(); }

	/// <summary>Loads a scene as the game's first scene, with the process state a fresh start would have.</summary>
	public static void Scene(string name)
	{
		PlayerLoop.Reset();
		Soomla.Store.SoomlaStore.Reset();
		AdSdks.Reset();
		MasterAudio.SoundsPlayed.Clear();
		MasterAudio.Playlists.Clear();
		CKStoreInitializer.initialized = false;
		JUGCar.lastClaxonTime = 0f;
		JUGJuggler03FireBallsTarget.EnableFire = false;
		typeof(JUGFireTrigger).GetField("animationTriggered", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Host.Start(name);
	}

	public static void Do(params string[] lines)
	{
		foreach (var line in lines) Host.Do(line);
	}

	public static GameObject Find(string path) { return Host.Find(path); }

	public static T Get<T>(string path) where T : Component { return Host.Find(path).GetComponent<T>(); }

	/// <summary>The game's code threw nothing while it played.</summary>
	public static void NoExceptions()
	{
		Assert.True(PlayerLoop.exceptions.Count == 0, string.Join("\n", PlayerLoop.exceptions.Select(e => e.ToString())));
	}
}
