/*
 * Empty-handed state. On start it turns off fire balls, plays juggler music and empties the ball
 * queue. After firstCallTime it requests a ball, then repeats "callForAction" every repeatTime
 * until the state ends or the launcher hides. Update eases the rig toward targetPosition.
 */
using System.Collections;
using UnityEngine;


public class JUGJuggler01Juggling0Balls : JUGJugglerAnimBase
{
	//Important variables
	public JUGJugglerBallsManager ballsManager;
	public JUGCameraBallLauncher ballLauncher;
	public Transform targetPosition;
	//Settings variables
	public float firstCallTime = 2.5f;
	public float repeatTime = 5;
	public string idleStateName = "Idle";

    public override void StartAnim() {
        JUGJuggler03FireBallsTarget.EnableFire = false;

		cmpJuggler.cmpMusicManager.PlayJugglerMusic ();
		StartCoroutine (CallForBallsCoroutine ());
    }

   	private void Update() {
		if (IsInState ()) {
			// Each frame closes 5 percent of the remaining gap, so the approach slows near the
			// target and depends on frame rate.
			transform.root.position = Vector3.Lerp (transform.position, targetPosition.position, 0.05f);
			transform.root.rotation = Quaternion.Lerp (transform.rotation, targetPosition.rotation, 0.05f);
		}
	}

	public override bool CanChangeAnimation {
		get {
			return cmpAnimator.GetCurrentAnimatorStateInfo (0).IsName (idleStateName) && !cmpAnimator.IsInTransition (0);
		}
	}

	//Courtines
	private IEnumerator CallForBallsCoroutine () {
		ballsManager.ResetQueue(0);

		yield return new WaitForSeconds (firstCallTime);

		ballLauncher.RequestBall ();

		while (IsTransitingOrInState () && !IsExitingState () && !ballLauncher.IsHidden()) {
			cmpAnimator.SetTrigger ("callForAction");
			yield return new WaitForSeconds (repeatTime);
		}
	}
}
