/*
 * Two-club pattern built on a shared deadline. The right coroutine flags itself ready, then loops
 * throw to the left, catch and relax until nextThrowTime. The left coroutine waits for that flag,
 * and each cycle sets nextThrowTime half a cycle ahead, throws to the right, catches and relaxes
 * for what remains. On leaving for a non-juggling state each hand returns to the animator, and the
 * right one also resets the queue.
 */
using UnityEngine;
using System.Collections;

public class JUGJuggler02Juggling2Clubs : JUGJuggler02HandsAnimBase {

	public int balls = 3;
	public float cicleTime = 2.0f;
	public float rightAirTime = 0.6f;
	public float leftAireTime = 0.4f;

	private float timeBetweenThrows;
	/// <summary>
	/// Shared deadline written only by the left coroutine and read by both; it starts at 0.
	/// </summary>
	private float nextThrowTime = 0;
	private bool rightHandReady;

	public override void Start() {
		base.Start ();
		// With the default cicleTime of 2 s, each left cycle opens a new 1 s window.
		timeBetweenThrows = cicleTime / 2;
	}

	public override void StartAnim() {
		base.StartAnim();

		rightHandReady = false;
		StartCoroutine(RequestBallCoroutine());
	}

	protected override IEnumerator RightHandCoroutine() {
		rightHandReady = true;

		while (IsTransitingOrInState()) {
			PrepareRightHandCatcher();
			yield return StartCoroutine(RightThrowCoroutine(rightAirTime));
			yield return StartCoroutine(RightCatchCoroutine());
			// E.g. with the deadline at 10.0 and the fixed time at 9.3 after the catch, the hand
			// relaxes for 0.7 s.
			yield return StartCoroutine(RightRelaxCoroutine(nextThrowTime - Time.fixedTime));
		};

		// when exiting state
		if (cmpAnimator.IsInTransition(1)) {
			if (!cmpAnimator.GetNextAnimatorStateInfo(1).IsTag(jugglingTag)) {
				MoveRightHandByAnimator(0.25f);
				ballsManager.ResetQueue(0);
			}
		}
	}

	protected override IEnumerator LeftHandCoroutine() {
		MoveLeftHandByIK(0.25f);
		PrepareLeftBall();

		yield return StartCoroutine(LeftRelaxCoroutine(0.1f));
		// Polled each physics step until RightHandCoroutine sets the flag; StartAnim clears it, so
		// a restart waits again.
		while (!rightHandReady) {
			yield return new WaitForFixedUpdate();
		}
		nextThrowTime = Time.fixedTime + timeBetweenThrows;
		PrepareLeftHandCatcher();
		yield return StartCoroutine(LeftThrowCoroutine(leftAireTime));
		yield return StartCoroutine(LeftCatchCoroutine());
		yield return StartCoroutine(LeftRelaxCoroutine(nextThrowTime - Time.fixedTime));

		while (IsTransitingOrInState()) {
			nextThrowTime = Time.fixedTime + timeBetweenThrows;
			PrepareLeftHandCatcher();
			yield return StartCoroutine(LeftThrowCoroutine(leftAireTime));
			yield return StartCoroutine(LeftCatchCoroutine());
			yield return StartCoroutine(LeftRelaxCoroutine(nextThrowTime - Time.fixedTime));
		};

		// when exiting state
		if (cmpAnimator.IsInTransition(1)) {
			if (!cmpAnimator.GetNextAnimatorStateInfo(1).IsTag(jugglingTag)) {
				MoveLeftHandByAnimator(0.25f);
			}
		}
	}

	IEnumerator RequestBallCoroutine() {
		yield return new WaitForSeconds(1);
		if (IsInState() && !IsExitingState()) {
			clubLauncher.RequestClub();
		}
	}
}
