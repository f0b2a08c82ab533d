/*
 * Four-ball pattern timed by the left hand. Once the right hand has started, the left throws every
 * timeBetweenThrows and writes nextThrowTime, and both hands relax toward it. The right hand opens
 * with two throws, the first without a catch and the second after readying another ball. Both
 * hands then loop throw, catch and relax while the state holds. At trick 0, each hand makes a last
 * catch and returns to animator control, and the left also resets the ball queue.
 */
using System.Collections;
using UnityEngine;


public class JUGJuggler01Juggling4Balls : JUGJuggler01HandsAnimBase
{
	//Debug variables
	private float nextThrowTime;
	private bool rightHandReady;
	//Settings variables
	public float cicleTime = 2;
    public float rightAirTime = 0.6f;
    public float leftAireTime = 0.4f;
	/// <summary>
	/// The interval is set directly, not derived from cicleTime as in the three-ball cascade.
	/// </summary>
	public float timeBetweenThrows = 0.5f;

	public override void Start () {
		base.Start ();
	}

    public override void StartAnim () {
		base.StartAnim ();

		rightHandReady = false;
        StartCoroutine (RequestBallCoroutine ());
    }

	protected override IEnumerator RightHandCoroutine () {
		rightHandReady = true;

		PrepareRightHandCatcher ();
		yield return StartCoroutine (RightThrowCoroutine (rightAirTime));
		yield return StartCoroutine (RightRelaxCoroutine (nextThrowTime - Time.fixedTime));

		// A further ball is readied in the right hand before its second opening throw, so that
		// throw adds a ball to the pattern.
		PrepareRightBall ();
		yield return StartCoroutine (RightThrowCoroutine (rightAirTime));
		yield return StartCoroutine (RightCatchCoroutine ());
		yield return StartCoroutine (RightRelaxCoroutine (nextThrowTime - Time.fixedTime));
		
		while (IsTransitingOrInState ()) {
			PrepareRightHandCatcher ();
			yield return StartCoroutine (RightThrowCoroutine (rightAirTime));
			yield return StartCoroutine (RightCatchCoroutine ());
			yield return StartCoroutine (RightRelaxCoroutine (nextThrowTime - Time.fixedTime));
		}

		if (JUGCinematics.Instance.GetTrickNumber () == 0) {
			yield return StartCoroutine (RightCatchCoroutine ());
			MoveRightHandByAnimator (0.25f);
			yield return new WaitForSeconds (0.25f);
		}
	}

	protected override IEnumerator LeftHandCoroutine () {
		// Same start gate as the two-ball pattern: StartAnim clears the flag and the right
		// coroutine sets it on entry.
		while (!rightHandReady) {
			yield return new WaitForFixedUpdate ();
		}

		// Each left throw sets the next beat one interval ahead, and the right hand relaxes to the
		// same beat, so both hands throw about once per interval.
		nextThrowTime = Time.fixedTime + timeBetweenThrows;
		yield return StartCoroutine (LeftThrowCoroutine (leftAireTime));
		yield return StartCoroutine (LeftCatchCoroutine ());
		yield return StartCoroutine (LeftRelaxCoroutine (nextThrowTime - Time.fixedTime));

		while (IsTransitingOrInState ()) {
			nextThrowTime = Time.fixedTime + timeBetweenThrows;
			PrepareLeftHandCatcher ();
			yield return StartCoroutine (LeftThrowCoroutine (leftAireTime));
			yield return StartCoroutine (LeftCatchCoroutine ());
			yield return StartCoroutine (LeftRelaxCoroutine (nextThrowTime - Time.fixedTime));
		}

		if (JUGCinematics.Instance.GetTrickNumber () == 0) {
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
