/*
 * Tracks the balls heading to this hand in a list ordered by expected arrival time in fixed time.
 * A catch is checked against the earliest entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class JUGJugglerHandCatcher : MonoBehaviour {
	
	public JUGJugglerHandCatcher() {
		nextBallsToFall = new SortedList<float, JUGJugglerBall>();
	}
	
	private SortedList<float, JUGJugglerBall> nextBallsToFall;
	
	public void BallWillFallIn(JUGJugglerBall ball, float time) {
		// SortedList.Add throws ArgumentException if two balls are due at the same fixed time.
		nextBallsToFall.Add(Time.fixedTime + time, ball);
	}
	
	public void BallCaught(JUGJugglerBall ball) {
		var next = NextBallToFall;
		// A ball that isn't the earliest is logged and left in the list.
		if (ball != next) {
			Debug.LogError("Ball " + ball.gameObject.name + " caught at " + gameObject.name + ", when expecting to be caught ball " + next.gameObject.name);
		} else {
			nextBallsToFall.RemoveAt(0);
		}
	}
	
	public bool AnyBallFalling {
		get { return nextBallsToFall.Count > 0; }
	}
	
	public JUGJugglerBall NextBallToFall {
		// Throws when nothing is falling, so check AnyBallFalling first.
		get { return nextBallsToFall.Values[0]; }
	}
	
	public float DeltaTimeForNextBallToFall {
		get { return nextBallsToFall.Values[0].DeltaTimeToFall; }
	}
	
	public void ResetCatcher() {
		nextBallsToFall.Clear();
	}
	
	
}
