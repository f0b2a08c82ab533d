/*
 * Throws fireworks at a fixed list of targets in turn. Load calls are ignored outside the state;
 * otherwise they copy the next ball from the common queue into a hand bone. Throw calls set a
 * flag, which Update acts on in the next frame. Each throw aims an impulse at the current target
 * and attaches an explosive set up as a firework, using that target's explode and destroy timers.
 * The throw then moves on to the next target.
 */
using UnityEngine;

public class JUGJuggler02ThrowingFireworks : JUGJugglerAnimBase
{
    public Transform[] targets;

    /// <summary>
    /// Indexed in step with targets, so this array and targetsDestroyTimer each need at least as
    /// many entries as targets.
    /// </summary>
    public float[] targetsExplodeTimer;

    public float[] targetsDestroyTimer;

    public JUGJugglerBallsManager ballsManager;
    /// <summary>
    /// Index of the next target; StartAnim does not reset it, so a new run continues where the last
    /// one stopped.
    /// </summary>
    private int currentTarget;
    private Rigidbody leftClub;
    private Rigidbody rightClub;
    private bool throwRightClub;
    private bool throwLeftClub;

    public Transform rightHandBone;
    public Transform leftHandBone;
    public float force = 10;
    public ParticleSystem explosionPrefab;
	public Transform fireworkPrefab;
    private void Update()
    {
        if (throwRightClub)
        {
            throwRightClub = false;
            ThrowBall(rightClub);
        }

        if (throwLeftClub)
        {
            throwLeftClub = false;
            ThrowBall(leftClub);
        }
    }

    public override void StartAnim()
    {
        base.StartAnim();
    }

    private void ThrowBall(Rigidbody ball)
    {
        ball.isKinematic = false;
        // With gravity off, the impulse alone sets the ball's course, and passing true keeps its
        // world pose on detach.
        ball.useGravity = false;
        ball.transform.SetParent(null,true);

        Transform target = targets[currentTarget];
        Vector3 directionToTarget = (target.position -  ball.position).normalized;

        ball.AddForce(directionToTarget * force, ForceMode.Impulse);

        var jug02ExplosiveClub = ball.gameObject.AddComponent<JUGJuggler02ExplosiveClub>();
        jug02ExplosiveClub.explosionPrefab = explosionPrefab;
        jug02ExplosiveClub.target = target;
        jug02ExplosiveClub.soundName = "Firework";
        jug02ExplosiveClub.autoExplode = false;
        jug02ExplosiveClub.distanceToHit = 0.15f;
        jug02ExplosiveClub.explodeTimer = targetsExplodeTimer[currentTarget];
        jug02ExplosiveClub.destroyDelay = targetsDestroyTimer[currentTarget];
		jug02ExplosiveClub.fireworkPrefab = fireworkPrefab;

        // Wraps round, so with 3 targets the order is 0, 1, 2, 0, and so on.
        currentTarget = (currentTarget + 1) % targets.Length;
    }

    public void RightLoadBallToThrow()
    {
        if (IsInState())
        {
            // Spawns a copy, held kinematic at the bone's origin until it is thrown.
            rightClub = Instantiate(ballsManager.NextBallFromCommonQueue().GetComponent<Rigidbody>()) as Rigidbody;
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
            throwRightClub = true;
        }
    }


    public void LeftLoadBallToThrow()
    {
        if (IsInState())
        {
            leftClub = Instantiate(ballsManager.NextBallFromCommonQueue().GetComponent<Rigidbody>()) as Rigidbody;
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
