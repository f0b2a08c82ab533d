/*
 * Animation step where the juggler throws balls at randomly chosen target objects. Animation
 * events call the Load methods, which clone the next ball from the common queue and pin it
 * kinematically at a hand bone, and then the Throw methods, which only raise a flag. Update
 * consumes each flag once and calls ThrowBall, which detaches the ball, launches it without
 * gravity toward a random target and attaches an explosive component aimed at that target. Every
 * event method does nothing unless IsInState is true.
 */
using UnityEngine;

public class JUGJuggler01ThrowingBalls : JUGJugglerAnimBase {

	public JUGJugglerBallsManager ballsManager;

	public Transform rightHandBone;
	public Transform leftHandBone;

	public float force = 10;
	public ParticleSystem explosionPrefab;

	private Rigidbody leftBall;
	private Rigidbody rightBall;

	/// <summary>
	/// Each flag produces exactly one throw, on the next Update after it is set.
	/// </summary>
	private bool throwRightBall = false;
	private bool throwLeftBall = false;


	void Update() {

		if (throwRightBall) {
			throwRightBall = false;
			ThrowBall(rightBall);
		}

		if (throwLeftBall) {
			throwLeftBall = false;
			ThrowBall(leftBall);
		}
		
	}


	public override void StartAnim() {
		base.StartAnim ();

	}


	void ThrowBall(Rigidbody ball) {
		ball.isKinematic = false;
		ball.useGravity = false;
		// worldPositionStays is true, so the ball leaves the hand exactly where the hand is.
		ball.transform.SetParent(null, true);

		// Targets are searched again on each throw; the int form of Random.Range excludes its
		// upper bound, so with 3 targets the index is 0, 1 or 2.
		JUGJuggler01ThrowingBallsTarget[] targets = GameObject.FindObjectsOfType<JUGJuggler01ThrowingBallsTarget> ();
		int targetIndex = Random.Range(0, targets.Length);
		Transform target = targets [targetIndex].transform;

		Vector3 forceDir = (target.position - ball.position).normalized;
		// VelocityChange ignores mass, so the ball starts at force units per second toward the
		// target and, with gravity off, flies straight.
		ball.AddForce(forceDir * force, ForceMode.VelocityChange);

		JUGJuggler01ExplosiveBall explosiveBall = ball.gameObject.AddComponent<JUGJuggler01ExplosiveBall>();
		explosiveBall.explosionPrefab = explosionPrefab;
		explosiveBall.target = target;
	}

	public void RightLoadBallToThrow() {
		if (IsInState()) {

			// The queued ball is cloned, not moved; the clone is activated and made kinematic so
			// it follows the hand bone until it is thrown.
			rightBall = Instantiate(ballsManager.NextBallFromCommonQueue().GetComponent<Rigidbody>()) as Rigidbody;
			rightBall.gameObject.SetActive(true);
			rightBall.isKinematic = true;
			rightBall.transform.SetParent(rightHandBone);
			rightBall.transform.localPosition = Vector3.zero;
		}
	}

	public void RightThrowBall() {
		if (IsInState()) {
			throwRightBall = true;
		}
	}

	public void LeftLoadBallToThrow() {
		if (IsInState()) {
			leftBall = Instantiate(ballsManager.NextBallFromCommonQueue().GetComponent<Rigidbody>()) as Rigidbody;
			leftBall.gameObject.SetActive(true);
			leftBall.isKinematic = true;
			leftBall.transform.SetParent(leftHandBone);
			leftBall.transform.localPosition = Vector3.zero;
		}
	}

	public void LeftThrowBall() {
		if (IsInState()) {
			throwLeftBall = true;
		}
	}
}
