/*
 * Runs a three-club cascade as two hand coroutines, with the right hand writing the schedule the
 * left hand follows. Before each right throw, the next left throw is set one interval ahead and
 * the next right throw two intervals ahead, so throws alternate evenly. Throw counters let the
 * right hand keep throwing after the state ends until it is one throw ahead of the left.
 */
using System.Collections;
using TouchScript.Gestures;
using UnityEngine;

public class JUGJuggler02Juggling3Clubs : JUGJuggler02HandsAnimBase
{
    private float timeBetweenThrows;

    private float nextRightThrowTime;
    private float nextLeftThrowTime;
    private int rightHandThrows;
    private int leftHandThrows;

    private TapGesture tapGesture;
    private bool prepareBall;
    public float airTime = 0.5f;
    public int balls = 3;
    public float cicleTime = 2;

    public override void Start()
    {
        base.Start();
        // With cicleTime 2 and balls 3, this gives 2 / (2 * 3) ≈ 0.333 s between alternating
        // throws.
        timeBetweenThrows = cicleTime/(2*balls);
        tapGesture = transform.root.GetComponentInChildren<TapGesture>();
    }

    public override void StartAnim()
    {
        base.StartAnim();
        StartCoroutine(RequestBallCoroutine());
    }

    protected override IEnumerator RightHandCoroutine()
    {
        rightHandThrows = 0;

        nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
        nextRightThrowTime = Time.fixedTime + 2 * timeBetweenThrows;
        rightHandThrows++;
        // The opening throw has no catch, since the hand starts the pattern holding a club.
        yield return StartCoroutine(RightThrowCoroutine(airTime));
        yield return StartCoroutine(RightRelaxCoroutine(nextRightThrowTime - Time.fixedTime));
        // Makes the first loop pass call PrepareRightBall once.
        prepareBall = true;

        // For example, if the state ends with the left hand at 5 throws, the right hand throws a
        // 6th and then stops.
        while (IsTransitingOrInState() || rightHandThrows <= leftHandThrows)
        {
            nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
            nextRightThrowTime = Time.fixedTime + 2 * timeBetweenThrows;
            rightHandThrows++;

            if (prepareBall)
            {
                prepareBall = false;
                PrepareRightBall();
            }

            yield return StartCoroutine(RightThrowCoroutine(airTime));
            yield return StartCoroutine(RightCatchCoroutine());
            yield return StartCoroutine(RightRelaxCoroutine(nextRightThrowTime - Time.fixedTime));
        }

        // Only trick 0 hands the arm back to the animator and resets the ball queue after 0.25 s.
        if (JUGCinematics.Instance.GetTrickNumber() == 0)
        {
			MoveRightHandByAnimator(0.25f);
            yield return new WaitForSeconds(0.25f);
            ballsManager.ResetQueue(1.5f);
        }
    }

    protected override IEnumerator LeftHandCoroutine()
    {
        leftHandThrows = 0;

        // Relies on nextLeftThrowTime as last written by the right hand, which is one interval
        // after the right hand's throw.
        yield return StartCoroutine(LeftRelaxCoroutine(nextLeftThrowTime - Time.fixedTime));

        while (IsTransitingOrInState())
        {
            leftHandThrows++;
            yield return StartCoroutine(LeftThrowCoroutine(airTime));
            yield return StartCoroutine(LeftCatchCoroutine());
            yield return StartCoroutine(LeftRelaxCoroutine(nextLeftThrowTime - Time.fixedTime));
        }

        if (JUGCinematics.Instance.GetTrickNumber() == 0)
        {
            yield return StartCoroutine(LeftCatchCoroutine());
			MoveLeftHandByAnimator(0.25f);
            yield return new WaitForSeconds(0.25f);
            ballsManager.ResetQueue(1.5f);
        }
    }


    /// <summary>
    /// Requests one club a second after the animation starts, unless the state was left or is
    /// exiting.
    /// </summary>
    private IEnumerator RequestBallCoroutine()
    {
        yield return new WaitForSeconds(1);
        if(IsInState() && ! IsExitingState())
            clubLauncher.RequestClub();
    }
}
