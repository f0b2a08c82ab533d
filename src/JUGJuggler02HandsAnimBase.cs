/*
 * Shared helpers for club-juggling steps, wrapping the right and left hand controllers inherited
 * from JUGJugglerHandsAnimBase. Each hand has matching methods to prepare a ball, move its own
 * catcher to a fixed catch position, throw toward a catcher, catch, relax and hide its fake ball.
 * The throw helpers default to the opposite hand's catcher, so a throw with no catcher argument
 * crosses to the other hand, and all throws share throwTime. Subclasses chain these with yield
 * return StartCoroutine to build a pattern.
 */
using UnityEngine;
using System.Collections;

public abstract class JUGJuggler02HandsAnimBase : JUGJugglerHandsAnimBase {

	public JUGJugglerHandCatcher rightHandCatcher;
	public JUGJugglerHandCatcher leftHandCatcher;
	public Transform rightHandCatchPosition;
	public Transform leftHandCatchPosition;


	public JUGCameraClubLauncher clubLauncher;
	public float throwTime = 0.15f;




	protected void PrepareRightBall() {
		rightHandController.PrepareBall();
	}

	protected void PrepareRightHandCatcher() {
		rightHandCatcher.transform.position = rightHandCatchPosition.position;
	}

	/// <summary>
	/// The catcher is moved when this is called, but the returned enumerator does nothing until the
	/// caller starts it.
	/// </summary>
	protected IEnumerator RightThrowCoroutine(float airTime, JUGJugglerHandCatcher catcher = null, Transform catchPosition = null) {
		if (catcher == null) {
			catcher = leftHandCatcher;
		}
		if (catchPosition != null) {
			catcher.transform.position = catchPosition.position;
		}
		return rightHandController.ThrowBall(catcher, airTime, throwTime);
	}

	/// <summary>
	/// nextThrowTime is handed unchanged to CatchBall; the default is 0.
	/// </summary>
	protected IEnumerator RightCatchCoroutine(float nextThrowTime = 0) {
		return rightHandController.CatchBall (rightHandCatcher, nextThrowTime);
	}

	protected IEnumerator RightRelaxCoroutine(float relaxTime) {
		return rightHandController.Relax(relaxTime);
	}

	protected void HideRightBall() {
		// Unlike the other helpers, this starts its own coroutine, so the hiding runs alongside
		// the caller instead of being awaited.
		StartCoroutine(rightHandController.HideFakeBallCoroutine(0.25f));
	}



	protected void PrepareLeftBall() {
		leftHandController.PrepareBall();
	}

	protected void PrepareLeftHandCatcher() {
		leftHandCatcher.transform.position = leftHandCatchPosition.position;
	}
	
	/// <summary>
	/// Mirror of RightThrowCoroutine: a null catcher means the right hand's catcher.
	/// </summary>
	protected IEnumerator LeftThrowCoroutine(float airTime,  JUGJugglerHandCatcher catcher = null, Transform catchPosition = null) {
		if (catcher == null) {
			catcher = rightHandCatcher;
		}
		if (catchPosition != null) {
			catcher.transform.position = catchPosition.position;
		}
		return leftHandController.ThrowBall(catcher, airTime, throwTime);
	}
	
	protected IEnumerator LeftCatchCoroutine(float nextThrowTime = 0) {
		return leftHandController.CatchBall (leftHandCatcher, nextThrowTime);
	}

	protected IEnumerator LeftRelaxCoroutine(float relaxTime) {
		return leftHandController.Relax(relaxTime);
	}

	protected void HideLeftBall() {
		StartCoroutine(leftHandController.HideFakeBallCoroutine(0.25f));
	}
			
}
