/*
 * Resets the world rotation to fixed Euler angles on each physics step; edits to `rotation` after
 * Start are ignored.
 */
using UnityEngine;

public class CKFixedRotation : MonoBehaviour {

	public Vector3 rotation;
	private Quaternion rotationQuat;

	private void Start()
	{
		rotationQuat = Quaternion.Euler(rotation);
	}

	private void FixedUpdate()
	{
		transform.rotation = rotationQuat;
	}

}
