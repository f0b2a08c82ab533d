/*
 * Smooths this object's motion: in LateUpdate any position set since the last frame becomes the
 * target, and the object moves lerpFactor of the way toward it.
 */
using UnityEngine;

public class JUGInterpolatedCamera : MonoBehaviour {
	
	public float lerpFactor = 0.2F;
	private Vector3 previousPosition;
	private Vector3 desiredPosition;
    private bool firtsPass = true;
	
	void Update() {
	    if (firtsPass) {
            firtsPass = false;
            previousPosition = transform.position;
	        desiredPosition = previousPosition;
	    }
	}
	
	void LateUpdate() {
		if (previousPosition != transform.position) {
			desiredPosition = transform.position;
		}
		
		
		// Example with lerpFactor 0.2: a target 0.5 away moves 0.1 this frame, while a target 2
		// away is reached at once.
		if (Vector3.Distance(desiredPosition, previousPosition) > 1.0F) {
			transform.position = desiredPosition;
		} else {
			transform.position = Vector3.Lerp(previousPosition, desiredPosition, lerpFactor);
		}
		
		previousPosition = transform.position;
	}
	
}
