/*
 * One-club pattern. StartAnim requests a club one second later, if still in the state, and starts
 * a mirrored call-for-action gesture that repeats every repeatTime seconds from firstCallTime on.
 * Only the right hand juggles, throwing to its own catcher, catching and relaxing for one second
 * per cycle until the state ends; the left-hand coroutine ends at once. On leaving for a state not
 * tagged as juggling, the right hand returns to the animator and the balls queue is reset.
 */
using UnityEngine;
using System.Collections;

public class JUGJuggler02Juggling1Clubs : JUGJuggler02HandsAnimBase {

	public float firstCallTime = 2.5f;
	public float repeatTime = 5.0f;
	public float airTime = 0.5f;

	public string idleStateName = "Idle";

	public override bool CanChangeAnimation {
		get { return cmpAnimator.GetCurrentAnimatorStateInfo(0).IsName(idleStateName) && !cmpAnimator.IsInTransition(0); }
	}

	public override void StartAnim() {
		base.StartAnim();

		StartCoroutine(CallForBallsCoroutine());

		StartCoroutine(RequestBallCoroutine());
	}

	IEnumerator CallForBallsCoroutine() {
		yield return new WaitForSeconds (firstCallTime);
		
		while (IsTransitingOrInState() && !IsExitingState() && !clubLauncher.IsHidden()) {
			cmpAnimator.SetTrigger("callForActionMirror");
			yield return new WaitForSeconds(repeatTime);
		}
	}


	protected override IEnumerator RightHandCoroutine() {
		PrepareRightBall();
		MoveRightHandByIK(0.4f);

		yield return StartCoroutine(RightRelaxCoroutine(1.0f));
		PrepareRightHandCatcher();
		// Passing rightHandCatcher overrides the default cross-hand catcher, so the club comes
		// back to the same hand.
		yield return StartCoroutine(RightThrowCoroutine(airTime, rightHandCatcher));
		yield return StartCoroutine(RightCatchCoroutine());
		yield return StartCoroutine(RightRelaxCoroutine(1.0f));

		// The first cycle above runs unconditionally, so at least one throw happens even if the
		// state is already ending.
		while (IsTransitingOrInState()) {
			PrepareRightHandCatcher();
			yield return StartCoroutine(RightThrowCoroutine(airTime, rightHandCatcher));
			yield return StartCoroutine(RightCatchCoroutine());
			yield return StartCoroutine(RightRelaxCoroutine(1.0f));
		};

		// when exiting state
		if (cmpAnimator.IsInTransition(1)) {
			// If layer 1 is moving to another juggling state, the hand and queue are left as they
			// are.
			if (!cmpAnimator.GetNextAnimatorStateInfo(1).IsTag(jugglingTag)) {
				MoveRightHandByAnimator(0.25f);
				ballsManager.ResetQueue(0);
			}
		}
	}


	protected override IEnumerator LeftHandCoroutine() {
		yield break;
	}


	IEnumerator RequestBallCoroutine() {
		yield return new WaitForSeconds(1);
		if (IsInState() && !IsExitingState()) {
			clubLauncher.RequestClub();
		}
	}

}
