/*
 * Abstract base that gives juggling animations matching helpers for each hand: placing a catcher
 * object at its catch point, and running throw, catch and relax steps through the parent class's
 * hand controllers. A throw with no catcher argument uses the opposite hand's catcher, so a plain
 * throw crosses the ball between hands. The helpers return the controller's enumerator so
 * subclasses can chain them with yield return StartCoroutine.
 */
using UnityEngine;


public abstract class JUGJuggler01HandsAnimBase : JUGJugglerHandsAnimBase
{
    //Important variables
    public JUGJugglerHandCatcher rightHandCatcher;
    public JUGJugglerHandCatcher leftHandCatcher;
    public Transform rightHandCatchPosition;
    public Transform leftHandCatchPosition;
    public JUGCameraBallLauncher ballLauncher;
    //Settings variables
    public float throwTime = 0.15f;

	protected void PrepareRightBall () {
		rightHandController.PrepareBall ();
	}

	protected void PrepareRightHandCatcher () {
		rightHandCatcher.transform.position = rightHandCatchPosition.position;
	}

	/// <summary>
	/// If a catcher is passed without catchPosition, it stays where it is, so call the matching
	/// PrepareHandCatcher first when it must be reset.
	/// </summary>
	protected System.Collections.IEnumerator RightThrowCoroutine (float airTime, JUGJugglerHandCatcher catcher = null, Transform catchPosition = null) {
		if (catcher == null) {
			catcher = leftHandCatcher;
		} 

		if (catchPosition != null) {
			catcher.transform.position = catchPosition.position;
		}

		return rightHandController.ThrowBall (catcher, airTime, throwTime);
	}

	protected System.Collections.IEnumerator RightCatchCoroutine (float nextThrowTime = 0) {
		return rightHandController.CatchBall (rightHandCatcher, nextThrowTime);
	}

	protected System.Collections.IEnumerator RightRelaxCoroutine (float relaxTime) {
		return rightHandController.Relax (relaxTime);
	}

	protected void HideRightBall () {
		// The fake-ball hide starts as its own coroutine with a fixed 0.25 argument, so callers go
		// on without waiting for it.
		StartCoroutine (rightHandController.HideFakeBallCoroutine (0.25f));
	}


	//Left hand
	protected void PrepareLeftBall () {
		leftHandController.PrepareBall ();
	}

	protected void PrepareLeftHandCatcher () {
		leftHandCatcher.transform.position = leftHandCatchPosition.position;
	}

	protected System.Collections.IEnumerator LeftThrowCoroutine (float airTime, JUGJugglerHandCatcher catcher = null, Transform catchPosition = null) {
		if (catcher == null) {
			catcher = rightHandCatcher;
		} 

		if (catchPosition != null) {
			catcher.transform.position = catchPosition.position;
		}

		return leftHandController.ThrowBall (catcher, airTime, throwTime);
	}

	protected System.Collections.IEnumerator LeftCatchCoroutine (float nextThrowTime = 0) {
		return leftHandController.CatchBall (leftHandCatcher, nextThrowTime);
	}

	protected System.Collections.IEnumerator LeftRelaxCoroutine (float relaxTime) {
		return leftHandController.Relax (relaxTime);
	}

	protected void HideLeftBall () {
		StartCoroutine (leftHandController.HideFakeBallCoroutine (0.25f));
	}
}
