/*
 * Passes a ball's arrival to the hand controller that last registered itself, returning that
 * controller's accept result.
 */
using UnityEngine;

public class JUGJugglerHandNotifier : MonoBehaviour {

	[HideInInspector]
	public JUGJugglerHandControllerBase controller;

	public bool OnBallReceived(JUGJugglerBall ball) {
		return controller.OnBallReceived(ball);
	}

}
