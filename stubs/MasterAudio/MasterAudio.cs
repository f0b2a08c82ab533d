// Stand-in for the MasterAudio sound manager (plain stand-in of an audio device: it records the sounds and playlists it is asked for).
using System.Collections.Generic;
using UnityEngine;

public class PlaySoundResult
{
	public string GroupName;
	public Transform Transform;
	public bool Playing = true;
}

public class PlaylistController
{
	public string Name;
	public string PlaylistName;
	public int ClipNumber;
	public float Volume = 1f;
	public bool IsPlaying;
}

public static class MasterAudio
{
	public const string DefaultController = "PlaylistController";
	public static readonly List<PlaySoundResult> SoundsPlayed = new List<PlaySoundResult>();
	public static readonly Dictionary<string, PlaylistController> Playlists = new Dictionary<string, PlaylistController>();

	static PlaySoundResult Play(string group, Transform at)
	{
		Debug.Log("MasterAudio: play " + group);
		var r = new PlaySoundResult { GroupName = group, Transform = at };
		SoundsPlayed.Add(r);
		return r;
	}

	public static void PlaySoundAndForget(string group) { Play(group, null); }
	public static void PlaySound3DAndForget(string group, Transform at) { Play(group, at); }
	public static PlaySoundResult PlaySound3DAtTransform(string group, Transform at) { return Play(group, at); }

	/// <summary>
	/// fadeTime is ignored here: matching sounds are marked as stopped at once, where MasterAudio
	/// fades them out over fadeTime seconds.
	/// </summary>
	public static void FadeOutSoundGroupOfTransform(Transform at, string group, float fadeTime)
	{
		Debug.Log("MasterAudio: fade out " + group);
		foreach (var r in SoundsPlayed)
			if (r.GroupName == group && r.Transform == at) r.Playing = false;
	}

	public static PlaylistController Controller(string name)
	{
		PlaylistController c;
		if (!Playlists.TryGetValue(name, out c)) Playlists[name] = c = new PlaylistController { Name = name };
		return c;
	}

	public static void StartPlaylist(string playlist) { StartPlaylist(DefaultController, playlist); }

	public static void StartPlaylist(string controller, string playlist)
	{
		Debug.Log("MasterAudio: start playlist " + playlist + " on " + controller);
		PlaylistController c = Controller(controller);
		c.PlaylistName = playlist;
		c.ClipNumber = 1;
		c.IsPlaying = true;
	}

	public static void FadePlaylistToVolume(float volume, float fadeTime) { FadePlaylistToVolume(DefaultController, volume, fadeTime); }

	/// <summary>
	/// The volume changes at once and fadeTime is ignored here, where MasterAudio ramps the
	/// playlist's volume over that time.
	/// </summary>
	public static void FadePlaylistToVolume(string controller, float volume, float fadeTime)
	{
		Debug.Log("MasterAudio: playlist " + controller + " volume " + volume);
		Controller(controller).Volume = volume;
	}

	public static void TriggerNextPlaylistClip(string controller)
	{
		Debug.Log("MasterAudio: next clip on " + controller);
		Controller(controller).ClipNumber++;
	}

	public static void StopPlaylist(string controller)
	{
		Debug.Log("MasterAudio: stop playlist on " + controller);
		Controller(controller).IsPlaying = false;
	}
}
