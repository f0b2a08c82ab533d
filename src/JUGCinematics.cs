using UnityEngine;
using CinemaDirector;

/// <summary>
/// Plays the cutscenes of the Juggler scene, one at a time, always those of the active juggler.
/// A trick run starts with the first trick and counts each next trick; any other cutscene ends it.
/// </summary>
public class JUGCinematics : MonoBehaviour {

	public enum CinematicType {
		START_GAME_CUTSCENE,
		CHANGE_TO_JUGGLER_CUTSCENE,
		FIRST_TRICK_CUTSCENE,
		LAST_TRICK_CUTSCENE,
		BORED_CUTSCENE,
		CAR_CLAXON_CUTSCENE,
		TRAFFIC_LIGHT_CUTSCENE,
		WIND_CUTSCENE,
		FIRE_HIT_CAMERA_CUTSCENE,
		FIRE_UNDER_ATTACK_CUTSCENE,
		FIRE_BALLS_CUTSCENE
	}

	[System.Serializable]
	public class JugglerCutscenes {
		/// <summary>
		/// One per CinematicType, in its order; a kind the juggler lacks stays null. The first trick is tricks[0].
		/// </summary>
		public Cutscene[] cutscenes;
		/// <summary>
		/// The trick run in order; served props past the end replay the last one.
		/// </summary>
		public Cutscene[] tricks;
	}

	public static JUGCinematics Instance;

	/// <summary>
	/// Indexed like JUGGameManager.jugglers: 0 balls, 1 clubs, 2 fire.
	/// </summary>
	public JugglerCutscenes[] jugglers;

	public bool disallowCutscenes;
	public int activeJugglerIndex;

	public bool PlayingCutscene { get; private set; }
	public bool LastTrickPlayed { get; private set; }

	private int trickNumber;
	private Cutscene currentCutscene;

	void Awake() {
		Instance = this;
	}

	public bool CanPlayCutscene() {
		return !disallowCutscenes && !PlayingCutscene;
	}

	public int GetTrickNumber() {
		return trickNumber;
	}

	public void PlayStartGameWithJugglerAtIndexCutscene(int index) {
		activeJugglerIndex = index;
		PlayCutscene(CinematicType.START_GAME_CUTSCENE);
	}

	public void PlayChangeToJugglerAtIndexCutscene(int index) {
		activeJugglerIndex = index;
		PlayCutscene(CinematicType.CHANGE_TO_JUGGLER_CUTSCENE);
	}

	public void PlayNextTrickCutscene() {
		var tricks = jugglers[activeJugglerIndex].tricks;
		Play(tricks[Mathf.Min(trickNumber, tricks.Length - 1)]);
		trickNumber++;
	}

	public void PlayLastTrickCutscene() {
		Play(GetCutscene(CinematicType.LAST_TRICK_CUTSCENE));
		LastTrickPlayed = true;
	}

	public void PlayBoredCutscene() {
		PlayIfAllowed(CinematicType.BORED_CUTSCENE);
	}

	public void PlayCarClaxionCutscene() {
		PlayIfAllowed(CinematicType.CAR_CLAXON_CUTSCENE);
	}

	public void PlayTrafficLightCutscene() {
		PlayIfAllowed(CinematicType.TRAFFIC_LIGHT_CUTSCENE);
	}

	public void PlayWindCutscene() {
		PlayIfAllowed(CinematicType.WIND_CUTSCENE);
	}

	/// <summary>
	/// Stops what plays, when stopCurrent is set, and plays that kind at once.
	/// </summary>
	public void InterruptScene(CinematicType type, bool stopCurrent) {
		if (PlayingCutscene && !stopCurrent) {
			return;
		}
		Debug.Log("Interrupting with " + type);
		PlayCutscene(type);
	}

	/// <summary>
	/// The first trick starts a new trick run; any other kind ends the run.
	/// </summary>
	public void PlayCutscene(CinematicType type) {
		trickNumber = 0;
		LastTrickPlayed = false;
		if (type == CinematicType.FIRST_TRICK_CUTSCENE) {
			PlayNextTrickCutscene();
		} else {
			Play(GetCutscene(type));
		}
	}

	private void PlayIfAllowed(CinematicType type) {
		if (CanPlayCutscene()) {
			PlayCutscene(type);
		}
	}

	private Cutscene GetCutscene(CinematicType type) {
		var cutscenes = jugglers[activeJugglerIndex].cutscenes;
		return (int)type < cutscenes.Length ? cutscenes[(int)type] : null;
	}

	private void Play(Cutscene cutscene) {
		if (cutscene == null) {
			Debug.LogWarning("No cutscene for juggler " + activeJugglerIndex);
			return;
		}
		if (currentCutscene != null) {
			currentCutscene.CutsceneFinished -= OnCutsceneFinished;
			currentCutscene.Stop();
		}
		currentCutscene = cutscene;
		PlayingCutscene = true;
		cutscene.CutsceneFinished += OnCutsceneFinished;
		cutscene.Play();
	}

	private void OnCutsceneFinished(object sender, CutsceneEventArgs e) {
		var cutscene = (Cutscene)sender;
		cutscene.CutsceneFinished -= OnCutsceneFinished;
		if (cutscene == currentCutscene) {
			currentCutscene = null;
			PlayingCutscene = false;
		}
	}
}
