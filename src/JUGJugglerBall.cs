/*
 * Ball thrown by physics from a hand to a catcher. ThrowToPositionInTime registers the ball with
 * the catcher, sets a catch time and applies an impulse that brings it to the catcher's height and
 * depth. FixedUpdate then snaps it to the catch point once that time comes and asks the hand
 * notifier to accept it. FallFree clears all of this so the ball drops without being caught.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(Rigidbody))]
public class JUGJugglerBall : MonoBehaviour {

	public bool fallingFree;
	
	public float maxRandomTorque = 30f;

	private bool notifyCatch = false;
	private Rigidbody cmpRigidbody;

	[HideInInspector]
	public JUGJugglerHandCatcher catcher;
	private JUGJugglerHandNotifier notifier;
	protected float timeToFall;

	public Transform catchPosition;

	public JUGJugglerHandNotifier Notifier {
		set { notifier = value; }
	}

	public float MaxTimeToFall {
		// Can only move the catch time earlier.
		set { timeToFall = Mathf.Min(timeToFall, value); }
	}

	public float DeltaTimeToFall {
		// Fixed-time seconds left before the catch; negative once it has passed.
		get { return timeToFall - Time.fixedTime; }
	}

	public void Awake() {
		cmpRigidbody = GetComponent<Rigidbody> ();
	}

	public virtual void Start() {
	}

	void Update() {
	}
	
	public void FallFree() {
		notifier = null;
		notifyCatch = false;
		catcher = null;
		fallingFree = true;
	}

	protected virtual void FixedUpdate() {
		if (notifyCatch && (Time.fixedTime >= timeToFall)) {
			cmpRigidbody.Sleep();
			transform.position = catchPosition.position;
			
			if (notifyCatch && notifier == null) {
				Debug.LogWarning("Missing catcher for ball " + gameObject.name + " at " + catcher.gameObject.name);
				return;
			}

			// A false return from the receiver keeps notifyCatch set and drops the notifier, so
			// the ball waits at the catch point, with a missing catcher warning each FixedUpdate.
			notifyCatch = !notifier.OnBallReceived (this);

			// An accepted ball is removed from the catcher's schedule. Either way the notifier is
			// cleared, so each throw needs a notifier set again.
			if (notifyCatch) {
				notifier = null;
			} else {
				catcher.BallCaught (this);
				catcher = null;
				notifier = null;
			}
		}
	}

	#region coroutines

	public IEnumerator ThrowToPositionInTime(JUGJugglerHandCatcher catcher, float time) {

		fallingFree = false;
		gameObject.SetActive(true);
		cmpRigidbody.velocity = Vector3.zero;
		cmpRigidbody.angularVelocity = Vector3.zero;

		this.catcher = catcher;
		this.catcher.BallWillFallIn(this, time);

		catchPosition.position = catcher.transform.position;
		notifyCatch = true;
		// The catch is set three fixed steps before arrival; example: time 1 with fixedDeltaTime
		// 0.02 catches 0.94 s from now.
		timeToFall = Time.fixedTime + time - (3f * Time.fixedDeltaTime);

		ApplyForce(time);
		ApplyRotation(time);
		yield return new WaitForFixedUpdate();
	}

	public virtual void ApplyForce(float time) {
		var deltaYPos = catcher.transform.position.y - transform.position.y;
		var gY = Physics.gravity.y;
		// Solves deltaY = vY*t + g*t*t/2 for vY; example: deltaY 0, t 1, g -9.81 gives vY 4.905.
		// Velocity was zeroed above, and an impulse of mass times vY sets exactly that speed.
		var vY = deltaYPos / time - gY*time/2;
		var forceY = vY * cmpRigidbody.mass;
		
		// Only the y and z axes are aimed, with no sideways push.
		var forceX = 0;

		var deltaZPos = catcher.transform.position.z - transform.position.z;
		var vZ = deltaZPos / time;
		var forceZ = vZ * cmpRigidbody.mass;

		cmpRigidbody.AddForce(new Vector3(forceX, forceY, forceZ), ForceMode.Impulse);
	}

	public virtual void ApplyRotation(float time) {
		cmpRigidbody.AddTorque(new Vector3(Random.Range(-maxRandomTorque, maxRandomTorque), Random.Range(-maxRandomTorque, maxRandomTorque), Random.Range(-maxRandomTorque, maxRandomTorque)));
	}

	public IEnumerator StopFallingCoroutine() {
		gameObject.SetActive(false);
		yield return new WaitForFixedUpdate();
	}

	#endregion

}
