/*
 * Fireworks variant of the ball-throwing step, with the same load, flag and Update path as the
 * plain thrower. ThrowBall takes targets in round-robin order instead of at random and sets the
 * explosive ball's sound, hit distance, auto-explode flag and fuse, with the fuse read from
 * targetsExplodeTimer at the same index. currentTarget is shared by both hands, so right and left
 * throws advance one common rotation.
 */
using UnityEngine;

public class JUGJuggler01ThrowingFireworks : JUGJugglerAnimBase {

	public JUGJugglerBallsManager ballsManager;

	public Transform rightHandBone;
	public Transform leftHandBone;

	public float force = 10;
	public ParticleSystem explosionPrefab;
	public Transform[] targets;
	/// <summary>
	/// Indexed in step with targets, so it needs at least as many entries as targets; entry i is
	/// the fuse for throws aimed at targets[i].
	/// </summary>
	public float[] targetsExplodeTimer;
	private int currentTarget = 0;

	private Rigidbody leftBall;
	private Rigidbody rightBall;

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
		ball.transform.SetParent(null, true);


		Transform target = targets[currentTarget];

		Vector3 forceDir = (target.position - ball.position).normalized;
		ball.AddForce(forceDir * force, ForceMode.VelocityChange);

		JUGJuggler01ExplosiveBall explosiveBall = ball.gameObject.AddComponent<JUGJuggler01ExplosiveBall>();
		explosiveBall.explosionPrefab = explosionPrefab;
		explosiveBall.target = target;
		explosiveBall.soundName = "Firework";
		explosiveBall.autoExplode = false;
		explosiveBall.distanceToHit = 0.15f;
		explosiveBall.explodeTimer = targetsExplodeTimer[currentTarget];

		// Wraps around the array: with 3 targets, successive throws use 0, 1, 2, 0, 1 and so on.
		currentTarget = (currentTarget+1)%targets.Length;
	}

	public void RightLoadBallToThrow() {
		if (IsInState()) {

			// The queued ball is cloned, and the clone stays kinematic at the hand bone until
			// Update throws it.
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
