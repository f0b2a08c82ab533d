/*
 * Holds the six juggling balls, found by name under ballsPrefix, and hands them out to the hands.
 * The common queue starts with all six in order, and each hand first takes from its own queue
 * before falling back to the common one. ResetQueue refills the common queue, empties both hand
 * queues and, after a delay, deactivates the balls and puts them back under this object.
 * LetBallsFall instead frees them to drop under physics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JUGJugglerBallsManager : MonoBehaviour {

	public class Balls {
		public JUGJugglerBall ball1;
		public JUGJugglerBall ball2;
		public JUGJugglerBall ball3;
		public JUGJugglerBall ball4;
		public JUGJugglerBall ball5;
		public JUGJugglerBall ball6;
	}

	/// <summary>
	/// Not serialized, so only Awake fills these references.
	/// </summary>
	[System.NonSerialized]
	public Balls balls = new Balls();
	
	/// <summary>
	/// Matches the six ball fields in Balls.
	/// </summary>
	public static int MAX_BALLS = 6;

	public string ballsPrefix = "Juggler01/Balls/";

	public Queue<JUGJugglerBall> commonQueue;
	public Queue<JUGJugglerBall> rightHandQueue;
	public Queue<JUGJugglerBall> leftHandQueue;
	
	/// <summary>
	/// The queues are built in the constructor so they exist before Awake calls ResetQueue.
	/// </summary>
	public JUGJugglerBallsManager() {
		commonQueue = new Queue<JUGJugglerBall>();
		leftHandQueue = new Queue<JUGJugglerBall>();
		rightHandQueue = new Queue<JUGJugglerBall>();
	}
	
	private void Awake () {
		// Each lookup needs an object at ballsPrefix plus a digit that carries a JUGJugglerBall,
		// e.g. "Juggler01/Balls/1" with the default prefix.
		balls.ball1 = GameObject.Find(ballsPrefix + "1").GetComponent<JUGJugglerBall>();
		balls.ball2 = GameObject.Find(ballsPrefix + "2").GetComponent<JUGJugglerBall>();
		balls.ball3 = GameObject.Find(ballsPrefix + "3").GetComponent<JUGJugglerBall>();
		balls.ball4 = GameObject.Find(ballsPrefix + "4").GetComponent<JUGJugglerBall>();
		balls.ball5 = GameObject.Find(ballsPrefix + "5").GetComponent<JUGJugglerBall>();
		balls.ball6 = GameObject.Find(ballsPrefix + "6").GetComponent<JUGJugglerBall>();
	
		// The balls are hidden one second after startup.
		ResetQueue(1f);
	}
	
	public void LetBallsFall() {
		balls.ball1.FallFree();
		balls.ball2.FallFree();
		balls.ball3.FallFree();
		balls.ball4.FallFree();
		balls.ball5.FallFree();
		balls.ball6.FallFree();
		
		// Turning kinematics off lets gravity move each ball once it is detached from its parent
		// below.
		balls.ball1.rigidbody.isKinematic = false;
		balls.ball2.rigidbody.isKinematic = false;
		balls.ball3.rigidbody.isKinematic = false;
		balls.ball4.rigidbody.isKinematic = false;
		balls.ball5.rigidbody.isKinematic = false;
		balls.ball6.rigidbody.isKinematic = false;
		
		balls.ball1.transform.SetParent(null);
		balls.ball2.transform.SetParent(null);
		balls.ball3.transform.SetParent(null);
		balls.ball4.transform.SetParent(null);
		balls.ball5.transform.SetParent(null);
		balls.ball6.transform.SetParent(null);
	}
	
	public void ResetQueue(float delay = 0f) {
		commonQueue.Clear();
		
		commonQueue.Enqueue(balls.ball1);
		commonQueue.Enqueue(balls.ball2);
		commonQueue.Enqueue(balls.ball3);
		commonQueue.Enqueue(balls.ball4);
		commonQueue.Enqueue(balls.ball5);
		commonQueue.Enqueue(balls.ball6);
		
		leftHandQueue.Clear();
		rightHandQueue.Clear();
		
		StartCoroutine(HideBallsCoroutine(delay));
	}
	
	public JUGJugglerBall NextBallFromCommonQueue() {
		// Peek leaves the ball in the queue and throws InvalidOperationException when the common
		// queue is empty.
		return commonQueue.Peek();
	}
	
	public JUGJugglerBall DequeueForHand(HandType handType) {
		// Any hand type other than LEFT_HAND uses the right-hand queue.
		Queue<JUGJugglerBall> handQueue = handType == HandType.LEFT_HAND ? leftHandQueue: rightHandQueue;
		
		if (handQueue.Count > 0) {
			return handQueue.Dequeue();
		}
		
		// Example: after ResetQueue both hand queues are empty, so a left-hand request gets ball1
		// and a following right-hand request gets ball2.
		if (commonQueue.Count > 0) {
			return commonQueue.Dequeue();
		}
		
		Debug.LogError("No more balls to dequeue for hand " + handType);
	
		// Callers get null once every queue is empty.
		return null;
	}
	
	public void EnqueueForHand(HandType handType, JUGJugglerBall ball) {
		var queue = handType == HandType.LEFT_HAND ? leftHandQueue: rightHandQueue;
		queue.Enqueue(ball);
	}
	
	public IEnumerator HideBallsCoroutine(float delay = 0f) {
		// After the wait each ball is deactivated, then reparented under this object.
		yield return new WaitForSeconds(delay);
				
		balls.ball1.gameObject.SetActive(false);
		balls.ball2.gameObject.SetActive(false);
		balls.ball3.gameObject.SetActive(false);
		balls.ball4.gameObject.SetActive(false);
		balls.ball5.gameObject.SetActive(false);
		balls.ball6.gameObject.SetActive(false);

		balls.ball1.transform.SetParent(transform);
		balls.ball2.transform.SetParent(transform);
		balls.ball3.transform.SetParent(transform);
		balls.ball4.transform.SetParent(transform);
		balls.ball5.transform.SetParent(transform);
		balls.ball6.transform.SetParent(transform);
	}
	
	void Update () {

	}
	
}
