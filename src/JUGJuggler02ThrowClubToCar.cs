/*
 * Throws clubs at the first car whose irritating flag is set. Each load call finds that car's
 * throwClubTarget, copies the next club from the common queue into a hand bone and holds it there
 * kinematic. The matching throw call only sets a flag, which Update acts on in the next frame.
 * While a target is set, Update also turns the juggler toward it. A throw detaches the club,
 * pushes it toward the target, makes it explosive and then clears the target.
 */
using UnityEngine;

public class JUGJuggler02ThrowClubToCar : JUGJugglerAnimBase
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
    private Transform target;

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

        if (target != null)
        {
            // The juggler turns toward a point 2 units short of the target on z, with the direction's
            // y flattened to 0. Lerp at 0.1 per frame eases the turn over many frames.
            Vector3 lookDirection = target.position + new Vector3(0, 0, -2) - transform.position;
            lookDirection.y = 0;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(lookDirection, Vector3.up), 0.1f);
        }
    }

    private void ThrowClub(Rigidbody club)
    {
        // With gravity off, the impulse alone sets the club's course toward the target.
        club.isKinematic = false;
        club.useGravity = false;
        // Passing true keeps the club's world pose as it leaves the hand.
        club.transform.SetParent(null, true);

        Vector3 directionToTarget = (target.position - club.position).normalized;

        club.AddForce(directionToTarget * force, ForceMode.Impulse);

        var jug02ExplosiveClub = club.gameObject.AddComponent<JUGJuggler02ExplosiveClub>();
        jug02ExplosiveClub.target = target;
        jug02ExplosiveClub.explosionPrefab = explosionPrefab;
        // Clearing the target stops the turning in Update, and a later throw needs a new load call
        // to find a target.
        target = null;
    }

    public void RightLoadBallToThrowToCar()
    {
		FindTargetCar();

		// A copy of the queued club is spawned and held at the bone's origin.
		rightClub = Instantiate(clubsManager.NextBallFromCommonQueue().GetComponent<Rigidbody>()) as Rigidbody;
		rightClub.gameObject.SetActive(true);
		rightClub.isKinematic = true;

		rightClub.transform.SetParent(rightHandBone);
		rightClub.transform.localPosition = Vector3.zero;
		rightClub.transform.localRotation = Quaternion.identity;
	}

    public void RightThrowBallToCar()
    {
        throwRightClub = true;
    }


    public void LeftLoadBallToThrowToCar()
    {
		FindTargetCar();

		leftClub = Instantiate(clubsManager.NextBallFromCommonQueue().GetComponent<Rigidbody>()) as Rigidbody;
		leftClub.gameObject.SetActive(true);
		leftClub.isKinematic = true;

		leftClub.transform.SetParent(leftHandBone);
		leftClub.transform.localPosition = Vector3.zero;
		leftClub.transform.localRotation = Quaternion.identity;
    }

    public void LeftThrowBallToCar()
    {
        throwLeftClub = true;
    }

	private void FindTargetCar()
	{
		JUGCar targetCar = null;
		var cars = FindObjectsOfType<JUGCar>();
		foreach (var car in cars)
		{
			if (car.irritating)
			{
				targetCar = car;
				break;
			}
		}

		// Needs at least one car with irritating set, because targetCar stays null otherwise.
		target = targetCar.throwClubTarget;
	}
}
