/*
 * Shows a copy of a ball's model at this object. Copies are made from the ball's ballModelPrefab
 * on first use and cached by ball name. Only the most recent copy stays active, and it takes the
 * ball's current rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class JUGJugglerFakeBall : MonoBehaviour {

	private Transform lastCopy;

	private Dictionary<string, Transform> ballCopies;


	public JUGJugglerFakeBall() {
		ballCopies = new Dictionary<string, Transform>();
	}

	public void EnableWithBall(JUGJugglerBall ball) {
		if (lastCopy) {
			lastCopy.gameObject.SetActive(false);
		}

		Transform copy;
		if (!ballCopies.TryGetValue(ball.gameObject.name, out copy)) {
			// Relies on the ball's JUGJugglerBallModel having set ballModelPrefab, which happens
			// only after its loading delay.
			copy = Instantiate(ball.GetComponent<JUGJugglerBallModel>().ballModelPrefab) as Transform;
			copy.SetParent(transform);
			copy.localPosition = Vector3.zero;
			ballCopies[ball.gameObject.name] = copy;
		}
		lastCopy = copy;
		lastCopy.gameObject.SetActive(true);

		lastCopy.rotation = ball.transform.rotation;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the copy and this object but keeps the cache for reuse.
	/// </summary>
	public void Disable() {
		if (lastCopy) {
			lastCopy.gameObject.SetActive(false);
		}
		gameObject.SetActive(false);
	}

}
