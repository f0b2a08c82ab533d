/*
 * Idle bored step for the club juggler. StartAnim blocks cutscenes, cancels any club request,
 * returns the camera, fades the music, gives head and hands back to the animator, subscribes tap
 * handlers on the juggler root and on every Car-tagged object, and starts the meditation
 * coroutine. After meditateTime the meditation sound and particles start, the wind board is hidden
 * and a first tap is awaited; that tap leads, half a second later, to a queue reset, stopped
 * particles and the meditate2 trigger. Independently, Update counts seconds while cutscenes may
 * play and requests the bored cutscene past timeToBeBored. StopAnim unsubscribes the handlers and
 * re-enables cutscenes and Untouchable.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using TouchScript.Gestures;
using TouchScript.Hit;
using UnityEngine.UI;

public class JUGJuggler02BoredInteraction : JUGJugglerAnimBase {

	public JUGJugglerBallsManager clubsManager;
	public JUGCameraClubLauncher clubLauncher;

	public JUGJugglerHandCatcher rightCatcher;
	public JUGJugglerHandCatcher leftCatcher;

	public ParticleSystem meditateParticle;
	public float meditateTime = 0.5f;
	public Transform windBoard;

	public float timeToBeBored = 10;

	private Vector3 originalCameraPosition;

	/// <summary>
	/// False until BoredCoroutine finishes its wait, so taps in the first meditateTime seconds are
	/// ignored; the first accepted tap clears it, so the knock effect runs once per wait.
	/// </summary>
	private bool waitForFirstTap;
	private TapGesture cmpTapGesture;
	private Untouchable cmpUntouchable;

	/// <summary>
	/// Counts only seconds during which cutscenes may play; Update zeroes it whenever they may not.
	/// </summary>
	private float timeToBeBoredAccum;


	public override void Start() {
		cmpTapGesture = transform.root.GetComponent<TapGesture> ();
		cmpUntouchable = transform.root.GetComponent<Untouchable> ();
		originalCameraPosition = Camera.main.transform.position;
	}


	void Update() {
		if (cmpAnimator.GetCurrentAnimatorStateInfo(1).IsName("Bored")) {
			clubsManager.LetBallsFall ();
		}

		if (JUGCinematics.Instance.CanPlayCutscene()) {
			timeToBeBoredAccum += Time.deltaTime;
			// With timeToBeBored at 10, the cutscene is requested on the first frame after ten
			// uninterrupted allowed seconds.
			if (timeToBeBoredAccum > timeToBeBored) {
				JUGCinematics.Instance.PlayBoredCutscene ();
			}
		} else {
			timeToBeBoredAccum = 0;
		}
	}


	public override void StartAnim() {
		JUGCinematics.Instance.disallowCutscenes = true;

		clubLauncher.CancelRequest ();
		Camera.main.transform.DOMove(originalCameraPosition, 1);
		JUGJugglerMusicManager.CurrentManager.FadeAndStopJugglerMusic();
		
		StartCoroutine(bodyIKController.MoveHeadByAnimatorCoroutine(0.25f));
		StartCoroutine(bodyIKController.MoveLeftHandByAnimatorCoroutine(0.25f));
		StartCoroutine(bodyIKController.MoveRightHandByAnimatorCoroutine(0.25f));

		StartCoroutine(BoredCoroutine ());

		// Untouchable stays off only while this step runs; StopAnim turns it back on.
		cmpUntouchable.enabled = false;
		cmpTapGesture.Tapped += HandleTapped;

		// Cars are looked up again in StopAnim instead of being stored, so each car found here
		// needs a TapGesture and must still be found there for its handler to be removed.
		GameObject[] cars = GameObject.FindGameObjectsWithTag ("Car");
		foreach(GameObject car in cars) {
			car.GetComponent<TapGesture>().Tapped += HandleCarTapped;
		}
	}

	public override void StopAnim() {
		cmpTapGesture.Tapped -= HandleTapped;
		cmpUntouchable.enabled = true;
		leftCatcher.ResetCatcher();
		rightCatcher.ResetCatcher();

		JUGCinematics.Instance.disallowCutscenes = false;

		GameObject[] cars = GameObject.FindGameObjectsWithTag ("Car");
		foreach(GameObject car in cars) {
			car.GetComponent<TapGesture>().Tapped -= HandleCarTapped;
		}
	}


	#region events

	void HandleTapped (object sender, System.EventArgs e)
	{
		if (waitForFirstTap) {
			waitForFirstTap = false;
			// Only a tap on the juggler plays the knock sound; a car tap goes straight to the
			// delayed effect.
			MasterAudio.PlaySoundAndForget("Knock");
			// Invoked by method name, so the string must match FirstKnockEffect exactly.
			Invoke("FirstKnockEffect", 0.5f);
		}
	}

	void HandleCarTapped (object sender, System.EventArgs e)
	{
		if (waitForFirstTap) {
			waitForFirstTap = false;
			Invoke("FirstKnockEffect", 0.5f);
		}
	}

	#endregion

	void FirstKnockEffect() {
		clubsManager.ResetQueue(0);
		meditateParticle.Stop();
		cmpAnimator.SetTrigger("meditate2");
		cmpAnimator.SetBool("bored", false);
	}

	IEnumerator BoredCoroutine () {
		yield return new WaitForSeconds (meditateTime);
		MasterAudio.PlaySoundAndForget("Meditate");
		meditateParticle.Play();
		waitForFirstTap = true;

		windBoard.gameObject.SetActive(false);
	}

}
