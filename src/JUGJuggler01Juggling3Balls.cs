/*
 * Three-ball cascade with hands alternating every cicleTime/(2*balls) seconds. The right hand
 * drives the clock: each right throw schedules the next left throw one interval ahead and its own
 * next throw two ahead, and the left coroutine sleeps until its slot. Throw counters keep the
 * right hand going after the state ends until it has thrown more than the left. At trick 0, both
 * hands return to animator control and reset the ball queue.
 */
using System.Collections;
using UnityEngine;


public class JUGJuggler01Juggling3Balls : JUGJuggler01HandsAnimBase {
	//Debug variables
	private float timeBetweenThrows;
	private float nextRightThrowTime;
	private float nextLeftThrowTime;
	private int rightHandThrows;
	private int leftHandThrows;
	//Settings variables
	public float airTime = 0.5f;
	public int balls = 3;
	public float cicleTime = 2;

    public override void Start () {
		base.Start ();

		// With the defaults, 2/(2*3) is about 0.333 seconds between throws, so each hand throws
		// about every 0.667 seconds.
		timeBetweenThrows = cicleTime / (2 * balls);
	}

    public override void StartAnim () {
		base.StartAnim ();

		StartCoroutine (RequestBallCoroutine ());
    }

	protected override IEnumerator RightHandCoroutine () {
		rightHandThrows = 0;

		nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
		nextRightThrowTime = Time.fixedTime + 2 * timeBetweenThrows;
		rightHandThrows++;
		// The opening right throw has no catch step before its relax, unlike every throw in the
		// loop.
		yield return StartCoroutine (RightThrowCoroutine (airTime));
		yield return StartCoroutine (RightRelaxCoroutine (nextRightThrowTime - Time.fixedTime));

		// For example, if the state ends with 4 throws from each hand, the right hand throws once
		// more to reach 5 and then stops.
		while (IsTransitingOrInState () || rightHandThrows <= leftHandThrows) {
			nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
			nextRightThrowTime = Time.fixedTime + 2 * timeBetweenThrows;
			rightHandThrows++;
			yield return StartCoroutine (RightThrowCoroutine (airTime));
			yield return StartCoroutine (RightCatchCoroutine ());
			yield return StartCoroutine (RightRelaxCoroutine (nextRightThrowTime - Time.fixedTime));
		}

		if (JUGCinematics.Instance.GetTrickNumber () == 0) {
			//Move to the idle position to hide the lock when start the inverted animation
			MoveRightHandByAnimator (0.25f);
			yield return new WaitForSeconds (0.25f);
			ballsManager.ResetQueue(1.5f);
		}
	}

	protected override IEnumerator LeftHandCoroutine () {
		leftHandThrows = 0;

		yield return StartCoroutine (LeftRelaxCoroutine (nextLeftThrowTime - Time.fixedTime));

		while (IsTransitingOrInState ()) {
			leftHandThrows++;
			yield return StartCoroutine (LeftThrowCoroutine (airTime));
			yield return StartCoroutine (LeftCatchCoroutine ());
			yield return StartCoroutine (LeftRelaxCoroutine (nextLeftThrowTime - Time.fixedTime));
		}

		if (JUGCinematics.Instance.GetTrickNumber () == 0) {
			//Move to the idle position to hide the lock when start the inverted animation
			yield return StartCoroutine (LeftCatchCoroutine ());
			MoveLeftHandByAnimator (0.25f);
			yield return new WaitForSeconds (0.25f);
			ballsManager.ResetQueue(1.5f);
		}
	}

    //Corutines
    private IEnumerator RequestBallCoroutine () {
        yield return new WaitForSeconds (1);
        if (IsInState () && !IsExitingState ()) {
            ballLauncher.RequestBall ();
        }
    }
}
