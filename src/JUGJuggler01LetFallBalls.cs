/*
 * Animation step in which the juggler stops catching and lets the balls drop. StartAnim cancels
 * any pending ball launch, tweens the main camera back to its Start position, fades the music and
 * hands head and hands back to the animator over 0.25 s. While layer 1 is in mecanimState, Update
 * asks the balls manager to let balls fall; StopAnim resets both catchers and the ball queue.
 */
using UnityEngine;
using DG.Tweening;

public class JUGJuggler01LetFallBalls : JUGJugglerAnimBase {

	public JUGJugglerBallsManager ballsManager;

	public JUGCameraBallLauncher ballLauncher;
	public JUGJugglerHandCatcher rightCatcher;
	public JUGJugglerHandCatcher leftCatcher;

	private Vector3 originalCameraPosition;


	public override void Start() {
		// Captured once, so every later StartAnim returns the camera to this same spot.
		originalCameraPosition = Camera.main.transform.position;
	}


	void Update() {
		// Layer 1, not the base layer; the call repeats every frame for as long as the state
		// lasts.
		if (cmpAnimator.GetCurrentAnimatorStateInfo(1).IsName (mecanimState)) {
			ballsManager.LetBallsFall ();
		}
	}


	public override void StartAnim() {
		ballLauncher.CancelRequest ();
		Camera.main.transform.DOMove(originalCameraPosition, 1);
		JUGJugglerMusicManager.CurrentManager.FadeAndStopJugglerMusic();

		StartCoroutine(bodyIKController.MoveHeadByAnimatorCoroutine(0.25f));
		StartCoroutine(bodyIKController.MoveLeftHandByAnimatorCoroutine(0.25f));
		StartCoroutine(bodyIKController.MoveRightHandByAnimatorCoroutine(0.25f));
	}

	public override void StopAnim() {
		leftCatcher.ResetCatcher();
		rightCatcher.ResetCatcher();
		ballsManager.ResetQueue(0);
	}

}
