/*
 * Switches the bodies under root between ragdoll physics and animation: enabling makes them
 * dynamic with gravity and turns this object's Animator off, and disabling reverses both.
 */
using UnityEngine;

public class CKRagdoll : MonoBehaviour {

	public Transform root;

	public void EnableRagdoll()
	{
		Rigidbody[] rigidbodies = root.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody body in rigidbodies)
		{
			body.isKinematic = false;
			body.useGravity = true;
		}
		GetComponent<Animator>().enabled = false;
	}

	public void DisableRagdoll()
	{
		Rigidbody[] rigidbodies = root.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody body in rigidbodies)
		{
			body.isKinematic = true;
			body.useGravity = false;
		}
		GetComponent<Animator>().enabled = true;
	}
}
