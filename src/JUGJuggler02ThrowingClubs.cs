/*
 * Throws clubs at random marker objects while in this state. Load calls are ignored outside the
 * state; otherwise they copy the next club from the common queue into a hand bone and hold it
 * kinematic. Throw calls set a flag, which Update acts on in the next frame. Each throw picks a
 * random JUGJuggler02ThrowingClubsTarget, detaches the club keeping its world pose, applies an
 * impulse toward the target with gravity off, and makes the club explosive.
 */
using UnityEngine;

public class JUGJuggler02ThrowingClubs : JUGJugglerAnimBase
{
    public JUGJugglerBallsManager clubsManager;

    public Transform rightHandBone;
    public Transform leftHandBone;
    public float force = 10;
	public ParticleSystem explosionPrefab;
	private Rigidbody leftClub;
    private Rigidbody rightClub;
    private bool throwRightClub;
    private bool throwLeftClub;

    private void Update()
    {
        if (throwRightClub)
        {
            throwRightClub = false;
            ThrowClub(rightClub);
        }

        if (throwLeftClub)
        {
            throwLeftClub = false;
            ThrowClub(leftClub);
        }
    }

    private void ThrowClub(Rigidbody club)
    {
        club.isKinematic = false;
        club.useGravity = false;
        club.transform.SetParent(null,true);

        // Targets are searched on every throw, so markers added or removed mid-scene are picked
        // up.
        var targets = FindObjectsOfType<JUGJuggler02ThrowingClubsTarget>();

        // The int overload excludes the max, so with 3 targets the index is 0, 1 or 2; at least
        // one target must exist.
        int targetIndex = Random.Range(0, targets.Length);
        Transform targetTransform = targets[targetIndex].transform;
        Vector3 directionToTarget = (targetTransform.position -  club.position).normalized;

        club.AddForce(directionToTarget * force, ForceMode.Impulse);

	    var jug02ExplosiveClub = club.gameObject.AddComponent<JUGJuggler02ExplosiveClub>();
	    jug02ExplosiveClub.explosionPrefab = explosionPrefab;
	    jug02ExplosiveClub.target = targetTransform;
    }

    public void RightLoadBallToThrow()
    {
        if (IsInState())
        {
            Debug.Log("RightLoadBallToThrow");
            // Spawns a copy of the queued club, held at the bone's origin until it is thrown.
            rightClub = Instantiate(clubsManager.NextBallFromCommonQueue().GetComponent<Rigidbody>()) as Rigidbody;
            rightClub.gameObject.SetActive(true);
            rightClub.isKinematic = true;

            rightClub.transform.SetParent(rightHandBone);
            rightClub.transform.localPosition = Vector3.zero;
            rightClub.transform.localRotation = Quaternion.identity;
        }
    }

    public void RightThrowBall()
    {
        if (IsInState())
        {
			Debug.Log("RightThrowBall");
			throwRightClub = true;
        }
    }


    public void LeftLoadBallToThrow()
    {
        if (IsInState())
        {
            leftClub = Instantiate(clubsManager.NextBallFromCommonQueue().GetComponent<Rigidbody>()) as Rigidbody;
            leftClub.gameObject.SetActive(true);
            leftClub.isKinematic = true;

            leftClub.transform.SetParent(leftHandBone);
            leftClub.transform.localPosition = Vector3.zero;
            leftClub.transform.localRotation = Quaternion.identity;
        }
    }

    public void LeftThrowBall()
    {
        if (IsInState())
        {
            throwLeftClub = true;
        }
    }
}
