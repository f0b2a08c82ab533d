/*
 * Step in which the club juggler waits empty-handed. StartAnim disables fire targets, starts the
 * juggler music and runs a coroutine that resets the club queue, requests a club after
 * firstCallTime and then triggers a call-for-action gesture every repeatTime seconds until the
 * state is left or the launcher is hidden. While in the state, Update eases the whole juggler
 * toward targetPosition.
 */
using UnityEngine;
using System.Collections;

public class JUGJuggler02Juggling0Clubs : JUGJugglerAnimBase {

	public JUGJugglerBallsManager clubsManager;
	public JUGCameraClubLauncher clubLauncher;
	public Transform targetPosition;

	public float firstCallTime = 2.5f;
	public float repeatTime = 5.0f;

	public string idleStateName = "Idle";

	public override bool CanChangeAnimation {
		// An animation change is allowed only in layer 0's idle state and never mid-transition.
		get { return cmpAnimator.GetCurrentAnimatorStateInfo(0).IsName(idleStateName) && !cmpAnimator.IsInTransition(0); }
	}

	public override void StartAnim() {

		JUGJuggler03FireBallsTarget.EnableFire = false;
		cmpJuggler.cmpMusicManager.PlayJugglerMusic();

		StartCoroutine(CallForBallsCoroutine());
	}

	void Update() {
		
		if (IsInState()) {
			// Each frame closes 5% of the remaining gap, e.g. a 1 m gap becomes 0.95 m, then
			// 0.9025 m.
			transform.root.position = Vector3.Lerp(transform.position, targetPosition.position, 0.05f);
			transform.root.rotation = Quaternion.Lerp(transform.rotation, targetPosition.rotation, 0.05f);
		}
	}

	IEnumerator CallForBallsCoroutine() {
		clubsManager.ResetQueue(0);

		yield return new WaitForSeconds (firstCallTime);

		clubLauncher.RequestClub();

		while (IsTransitingOrInState() && !IsExitingState() && !clubLauncher.IsHidden()) {
			cmpAnimator.SetTrigger("callForAction");
			yield return new WaitForSeconds(repeatTime);
		}
	}
}
