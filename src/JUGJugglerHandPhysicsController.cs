/*
 * Drives one juggler hand by moving its IK target toward a throw, catch or relax position on each
 * physics step, and passes balls between the hand and physics. ThrowBall, CatchBall and Relax are
 * coroutines that set a flag, a deadline and a move duration, then wait on fixed updates until
 * FixedUpdate, OnThrow, OnRelax or OnBallReceived clears that flag. FixedUpdate checks the flags
 * in the order throw, catch, relax, so at most one of them steers the target per step. All three
 * actions share nextActionTime and nextAnimDuration, so starting one overwrites the timing of any
 * other still pending. A held ball is kinematic and sits at the origin of handBone.
 */
using UnityEngine;
using System.Collections;
public class JUGJugglerHandPhysicsController : JUGJugglerHandControllerBase {
	/// <summary>
	/// Held balls are parented here at local origin, so they follow the animated hand.
	/// </summary>
	public Transform handBone;
	
	/// <summary>
	/// Registered as the IK hand target in StartHandAnim and moved by
	/// FixedMoveHandTargetToPosition.
	/// </summary>
	public Transform handTarget;
	
	public Transform throwPosition;
	
	public Transform relaxPosition;
	
	/// <summary>
	/// Each coroutine below keeps waiting while its own flag stays true.
	/// </summary>
	private bool shouldRelax;
	
	private bool shouldThrow;
	
	private bool shouldCatch;
	
	/// <summary>
	/// Fixed-time deadline shared by all three actions; at or after it, FixedUpdate calls OnThrow,
	/// OnCatch or OnRelax.
	/// </summary>
	private float nextActionTime;
	
	/// <summary>
	/// Time left for the current target move; once it reaches zero or less the target stops moving.
	/// </summary>
	private float nextAnimDuration;
	
	private JUGJugglerBall throwBall;
	
	private JUGJugglerHandCatcher throwToCatcher;
	
	private float throwAirTime;
	
	private JUGJugglerHandCatcher catcher;
	
	private Transform catchPosition;
	
	private JUGJugglerBall catchBall;
	
	public float throwAnimDuration = 0.25f;
	
	public float maxCatchAnimDuration = 0.25f;
	
	public float maxRelaxAnimDuration = 0.25f;
	
	/// <summary>
	/// A single instance is reused for every yield in the coroutines.
	/// </summary>
	private WaitForFixedUpdate waitForFixedUpdate = new WaitForFixedUpdate();
	
#region MonoBehaviour Methods
	
	private void FixedUpdate() {
		if(shouldThrow) {
			// The move comes before the deadline check, so the step on which the throw fires still
			// moves the target.
			FixedMoveHandTargetToPosition(this.throwPosition.position);
			if(Time.fixedTime >= this.nextActionTime) {
				OnThrow();
			}
		}
		else if(shouldCatch) {
			// catcher stays null until a CatchBall call has seen a falling ball.
			if(catcher != null) {
				FixedMoveHandTargetToPosition(this.catchPosition.position);
				if(Time.fixedTime >= this.nextActionTime) {
					OnCatch();
				}
			}
		}
		else if(shouldRelax) {
			FixedMoveHandTargetToPosition(this.relaxPosition.position);
			if(Time.fixedTime >= this.nextActionTime) {
				OnRelax();
			}
		}
	}
	
#endregion
	
#region Interface Methods
	
	public override void StartHandAnim(JUGJugglerAnimBase animation) {
		base.StartHandAnim(animation);
		if(handType == HandType.RIGHT_HAND) {
			animation.bodyIKController.SetRightHandTarget(this.handTarget);
		}
		else {
			animation.bodyIKController.SetLeftHandTarget(this.handTarget);
		}
	}
	
	public override void PrepareBall() {
		// Takes the ball from the balls manager's common queue, unlike ThrowBall, which uses
		// DequeueNextBall; this ball is not stored in any field.
		JUGJugglerBall ball = ballsManager.NextBallFromCommonQueue();
		ball.gameObject.SetActive(true);
		ball.rigidbody.isKinematic = true;
		ball.transform.parent = handBone;
		ball.transform.localPosition = Vector3.zero;
		ball.transform.localRotation = Quaternion.identity;
	}
	
	public override IEnumerator ThrowBall(JUGJugglerHandCatcher catcher, float airTime, float throwTime) {
		JUGJugglerBall ball = DequeueNextBall();
		ball.gameObject.SetActive(true);
		ball.rigidbody.isKinematic = true;
		ball.transform.SetParent(handBone);
		ball.transform.localPosition = Vector3.zero;
		shouldThrow = true;
		// throwTime is both the release delay and the move length; with throwTime 0.3, the target
		// reaches throwPosition and the ball is released about 0.3 s after the call.
		nextActionTime = Time.fixedTime + throwTime;
		nextAnimDuration = throwTime;
		throwBall = ball;
		throwToCatcher = catcher;
		throwAirTime = airTime;
		// Returns only once OnThrow has cleared the flag, whether FixedUpdate or another caller
		// triggered it.
		while(shouldThrow) {
			yield return waitForFixedUpdate;
		}
	}
	
	public override IEnumerator CatchBall(JUGJugglerHandCatcher catcher, float nextThrowTime = 0) {
		// There is no timeout; this waits for as long as the catcher reports no falling ball.
		while(!catcher.AnyBallFalling) {
			yield return waitForFixedUpdate;
		}
		shouldCatch = true;
		nextActionTime = Time.fixedTime + catcher.DeltaTimeForNextBallToFall;
		// The move is capped; with a fall 0.6 s away and a cap of 0.25, the target reaches
		// catchPosition after 0.25 s and then holds still.
		nextAnimDuration = Mathf.Min(maxCatchAnimDuration, catcher.DeltaTimeForNextBallToFall);
		this.catcher = catcher;
		catchBall = catcher.NextBallToFall;
		// Zero leaves the ball's own MaxTimeToFall unchanged.
		if(nextThrowTime != 0) {
			catchBall.MaxTimeToFall = nextThrowTime;
		}
		catchBall.Notifier = notifier;
		catchPosition = catchBall.catchPosition;
		// The loop ends on a successful catch or once the ball is falling free; clearing the flag
		// afterwards stops FixedUpdate steering toward catchPosition.
		while(shouldCatch && !catchBall.fallingFree) {
			yield return waitForFixedUpdate;
		}
		shouldCatch = false;
	}
	
	public override IEnumerator Relax(float time) {
		nextActionTime = Time.fixedTime + time;
		nextAnimDuration = this.maxRelaxAnimDuration;
		// A time of zero or less sets no relax step, so the coroutine returns at once.
		shouldRelax = nextActionTime > Time.fixedTime;
		while(shouldRelax) {
			yield return waitForFixedUpdate;
		}
	}
	
	public override void OnThrow() {
		// The guard makes any call after the release a no-op.
		if(shouldThrow) {
			MasterAudio.PlaySoundAndForget("ThrowBall");
			throwBall.rigidbody.isKinematic = false;
			// Reparenting to the balls manager detaches the ball from the hand before its flight
			// starts.
			throwBall.transform.parent = ballsManager.transform;
			StartCoroutine(throwBall.ThrowToPositionInTime(throwToCatcher, throwAirTime));
			shouldThrow = false;
		}
	}
	
	public override void OnCatch() {
		if(shouldCatch) {
		}
	}
	
	public override void OnRelax() {
		if(shouldRelax) {
			shouldRelax = false;
		}
	}
	
	public override bool OnBallReceived(JUGJugglerBall ball) {
		if(shouldCatch) {
			// A wrong ball is rejected and the catch stays pending for the expected one.
			if(ball != catchBall) {
				Debug.LogError("Hand " + gameObject.name + " received " + ball.gameObject.name + ", when expecting " + catchBall.gameObject.name);
				return false;
			}
			shouldCatch = false;
			// The caught ball is queued for this hand's next throw, then its motion is zeroed and
			// it is pinned to the hand.
			EnqueBall(ball);
			ball.rigidbody.velocity = Vector3.zero;
			ball.rigidbody.angularVelocity = Vector3.zero;
			ball.rigidbody.isKinematic = true;
			ball.transform.parent = handBone;
			ball.transform.localPosition = Vector3.zero;
			return true;
		}
		else {
			Debug.LogError("Hand " + gameObject.name + " not ready yet to catch ball " + ball.gameObject.name);
			return false;
		}
	}
	
#endregion
	
	/// <summary>
	/// Covers 1/remaining-duration of the gap each step, so the target lands on time; e.g. 0.25s at
	/// 0.02s steps moves 8% of the gap first; a last step longer than what remains covers just the
	/// gap. Stops once within 0.01 units or when the duration runs out.
	/// </summary>
	public void FixedMoveHandTargetToPosition(Vector3 position) {
		if(nextAnimDuration > 0 && Vector3.Distance(position, handTarget.position) > 0.01f) {
			float step = Mathf.Min(Time.fixedDeltaTime, nextAnimDuration);
			float deltaX = ((position.x - handTarget.position.x)/nextAnimDuration)*step;
			float deltaY = ((position.y - handTarget.position.y)/nextAnimDuration)*step;
			float deltaZ = ((position.z - handTarget.position.z)/nextAnimDuration)*step;
			nextAnimDuration -= Time.fixedDeltaTime;
			handTarget.position += new Vector3(deltaX, deltaY, deltaZ);
		}
	}
}
