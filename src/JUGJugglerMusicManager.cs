/*
 * Plays the juggler playlist and adds layers only on loop boundaries so they stay on the beat.
 * Requests can raise currentClip at any time, but FixedUpdate triggers the pending playlist clips
 * only when fixed time passes nextLoopStartTime. CurrentManager names the one manager playing;
 * FadeAndStopJugglerMusic clears it and sets stopAll, and the next boundary starts the two-second
 * fade and stop.
 */
using UnityEngine;
using System.Collections;

public class JUGJugglerMusicManager : MonoBehaviour {
	
	public string jugglerPlaylistName = "Juggler01";
	public string jugglerAdd1PlaylistName = "Juggler01Add1";
	public string jugglerAdd2PlaylistName = "Juggler01Add2";

	public string jugglerPlaylistController = "Juggler01PlaylistController";
	public string jugglerAdd1PlaylistController = "Juggler01Add1PlaylistController";
	public string jugglerAdd2PlaylistController = "Juggler01Add2PlaylistController";
	
	public int maxClips = 6;
	
	/// <summary>
	/// Boundaries advance by exactly this many seconds from the previous one, not from the current
	/// time, so a late step does not shift later boundaries.
	/// </summary>
	public float loopTime = 5.0675f;
	
	public static JUGJugglerMusicManager CurrentManager { get; private set; }
	
	private float nextLoopStartTime;
	
	private bool playing;
	
	private bool stopAll;
	
	private int currentClip;
	
	private int triggeredClip;
	
	void Start () {
		
	}
	
	void FixedUpdate () {
		if(playing) {
			if(Time.fixedTime > nextLoopStartTime) {
				nextLoopStartTime += loopTime;
				// For example, with triggeredClip 1 and currentClip 3, this boundary triggers two
				// clips.
				while(triggeredClip < currentClip) {
					triggeredClip++;
					MasterAudio.TriggerNextPlaylistClip(jugglerPlaylistController);
				}
				if(stopAll) {
					StartCoroutine(StopAllCoroutine());
				}
			}
		}
	}
	
	public float FixedTimeForNextClip {
		get {
			return nextLoopStartTime;
		}
	}
	
	public void RequestTriggerNextClip() {
		// Requests beyond maxClips are ignored.
		if(currentClip < maxClips) {
			currentClip++;
		}
	}
	
	public void RequestTriggerLastClip() {
		currentClip = maxClips;
	}
	
	public void PlayJugglerMusic() {
		// A second call on the manager already playing does nothing.
		if(CurrentManager == this) {
			return;
		}
		if(CurrentManager != null) {
			Debug.LogWarning("Starting new juggler music before stopping previous one");
		}
		CurrentManager = this;
		// A stop still pending is run to its end here, without its wait, so it cannot fade or stop
		// the music started now.
		if(stopAll) {
			StopAllCoroutines();
			IEnumerator stop = StopAllCoroutine();
			while(stop.MoveNext()) {}
		}
		triggeredClip = 1;
		currentClip = 1;
		playing = true;
		// The first boundary comes one full loop after the start.
		nextLoopStartTime = Time.fixedTime + loopTime;
		MasterAudio.StartPlaylist(jugglerPlaylistController, jugglerPlaylistName);
	}
	
	public void PlayJugglerAdd1() {
		MasterAudio.StartPlaylist(jugglerAdd1PlaylistController, jugglerAdd1PlaylistName);
	}
	
	public void PlayJugglerAdd2() {
		MasterAudio.StartPlaylist(jugglerAdd2PlaylistController, jugglerAdd2PlaylistName);
	}
	
	public void FadeAndStopJugglerMusic() {
		currentClip = 0;
		triggeredClip = 0;
		// Zeroing the boundary makes the next physics step count as one, so the fade begins right
		// away.
		nextLoopStartTime = 0;
		stopAll = true;
		CurrentManager = null;
	}
	
	private IEnumerator StopAllCoroutine() {
		playing = false;
		MasterAudio.FadePlaylistToVolume(jugglerPlaylistController, 0f, 2f);
		MasterAudio.FadePlaylistToVolume(jugglerAdd1PlaylistController, 0f, 2f);
		MasterAudio.FadePlaylistToVolume(jugglerAdd2PlaylistController, 0f, 2f);
		yield return new WaitForSeconds(2f);
		MasterAudio.StopPlaylist(jugglerPlaylistController);
		MasterAudio.StopPlaylist(jugglerAdd1PlaylistController);
		MasterAudio.StopPlaylist(jugglerAdd2PlaylistController);
		// Volumes are put back to full at once after stopping, so a later start is audible;
		// stopAll is cleared only at the very end.
		MasterAudio.FadePlaylistToVolume(jugglerPlaylistController, 1, 0f);
		MasterAudio.FadePlaylistToVolume(jugglerAdd1PlaylistController, 1, 0f);
		MasterAudio.FadePlaylistToVolume(jugglerAdd2PlaylistController, 1, 0f);
		stopAll = false;
	}
}
