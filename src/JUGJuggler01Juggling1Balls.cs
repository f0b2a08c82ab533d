/*
 * One-ball routine in which only the right hand juggles, throwing to its own catcher, catching and
 * resting 1 second in a loop while the state holds. One side coroutine requests a ball after 1
 * second. Another, from firstCallTime on, repeats the mirrored call trigger every repeatTime until
 * the state ends or the launcher hides.
 */
using System.Collections;
using UnityEngine;


public class JUGJuggler01Juggling1Balls : JUGJuggler01HandsAnimBase {
	//Settings variables
	public float airTime = 0.5f;
	public float firstCallTime = 2.5f;
	public float repeatTime = 5;
	public string idleStateName = "Idle";

    public override void StartAnim () {
        base.StartAnim();

		StartCoroutine (CallForBallsCoroutine ());
		StartCoroutine (RequestBallCoroutine ());	
	}

	public override bool CanChangeAnimation {
		get {
			return cmpAnimator.GetCurrentAnimatorStateInfo (0).IsName (idleStateName) && !cmpAnimator.IsInTransition (0);
		}
	}

	//Corutines
	private IEnumerator CallForBallsCoroutine () {
		yield return new WaitForSeconds (firstCallTime);
		while (IsTransitingOrInState () && !IsExitingState () && !ballLauncher.IsHidden()) {
			cmpAnimator.SetTrigger ("callForActionMirror");
			yield return new WaitForSeconds (repeatTime);
		}
	}

	protected override IEnumerator RightHandCoroutine () {
		// The first pass differs from the loop: the ball is readied in hand, the hand blends to IK
		// over 0.4 seconds and rests 1 second before the first throw.
		PrepareRightBall ();

		MoveRightHandByIK (0.4f);

		yield return StartCoroutine (RightRelaxCoroutine (1f));

		PrepareRightHandCatcher ();
		yield return StartCoroutine (RightThrowCoroutine (airTime, rightHandCatcher));
		yield return StartCoroutine (RightCatchCoroutine ());
		yield return StartCoroutine (RightRelaxCoroutine (1));

		while (IsTransitingOrInState ()) {
			PrepareRightHandCatcher ();
			yield return StartCoroutine (RightThrowCoroutine (airTime, rightHandCatcher));
			yield return StartCoroutine (RightCatchCoroutine ());
			yield return StartCoroutine (RightRelaxCoroutine (1));
		}
	}

	protected override IEnumerator LeftHandCoroutine () {
		//Empty animation
		yield break;
	}

    //Corutines
    private IEnumerator RequestBallCoroutine () {
        yield return new WaitForSeconds (1);
        if (IsInState () && !IsExitingState ()) {
            ballLauncher.RequestBall ();
        }
    }
}
