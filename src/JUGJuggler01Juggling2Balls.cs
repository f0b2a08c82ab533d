/*
 * Two-ball pattern timed by the left hand. Once the right hand is running, the left throws every
 * timeBetweenThrows and writes nextThrowTime, which is shared. Each hand then relaxes only until
 * that beat, so the right hand's higher-arc returns stay in step.
 */
using System.Collections;
using UnityEngine;


public class JUGJuggler01Juggling2Balls : JUGJuggler01HandsAnimBase
{
	//Debug variables
	private float timeBetweenThrows;
	private float nextThrowTime;
	private bool rightHandReady;
	//Settings variables
	public int balls = 3;
	public float cicleTime = 2;
    public float rightAirTime = 0.6f;
    public float leftAireTime = 0.4f;

    public override void Start () {
		base.Start ();

		// Half a cycle per throw; cicleTime 2 gives one left throw per second.
		timeBetweenThrows = cicleTime/2;
	}

    public override void StartAnim () {
        base.StartAnim();
		rightHandReady = false;
		StartCoroutine (RequestBallCoroutine ());
    }

	protected override IEnumerator RightHandCoroutine () {
		rightHandReady = true;
		
		while (IsTransitingOrInState ()) {
			PrepareRightHandCatcher ();
			yield return StartCoroutine (RightThrowCoroutine (rightAirTime));
			yield return StartCoroutine (RightCatchCoroutine ());
			// The relax lasts only what is left of the beat the left hand set, so it shrinks by
			// however long this hand's throw and catch took.
			yield return StartCoroutine (RightRelaxCoroutine (nextThrowTime - Time.fixedTime));
		}
	}

	protected override IEnumerator LeftHandCoroutine () {
		MoveLeftHandByIK (0.25f);
		PrepareLeftBall ();
		yield return StartCoroutine (LeftRelaxCoroutine (0.1f));
		
		// StartAnim clears rightHandReady and the right coroutine sets it on entry, so the first
		// left throw waits until the right hand is running.
		while (!rightHandReady) {
			yield return new WaitForFixedUpdate ();
		}

		nextThrowTime = Time.fixedTime + timeBetweenThrows;
		PrepareLeftHandCatcher ();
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
	}

    //Corutines
    private IEnumerator RequestBallCoroutine () {
        yield return new WaitForSeconds (1);
        if (IsInState () && !IsExitingState ()) {
            ballLauncher.RequestBall ();
        }
    }
}
