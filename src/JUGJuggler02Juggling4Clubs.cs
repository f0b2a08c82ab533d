/*
 * Runs a four-club pattern in which both hands share one beat. Each left throw sets nextThrowTime
 * timeBetweenThrows ahead, and both hands relax until that time. The left hand polls on fixed
 * updates until the right hand raises rightHandReady, so the right hand's opening throw comes
 * first. That opening throw skips the catch, and PrepareRightBall runs before the right hand's
 * second throw.
 */
using System.Collections;
using TouchScript.Gestures;
using UnityEngine;

public class JUGJuggler02Juggling4Clubs : JUGJuggler02HandsAnimBase
{
    private float nextThrowTime;
    private bool rightHandReady;
    public float cicleTime = 2;
    public float rightAirTime = 0.6f;
    public float leftAireTime = 0.4f;
    public float timeBetweenThrows = 0.5f;

    public override void Start()
    {
        base.Start();
    }

    public override void StartAnim()
    {
        base.StartAnim();
        // Cleared here so that on every start the left hand waits for the right hand again.
        rightHandReady = false;
        StartCoroutine(RequestBallCoroutine());
    }

    protected override IEnumerator RightHandCoroutine()
    {
        rightHandReady = true;
        PrepareRightHandCatcher();

        yield return StartCoroutine(RightThrowCoroutine(rightAirTime));
        // Reads the nextThrowTime that the left hand wrote after it saw rightHandReady.
        yield return StartCoroutine(RightRelaxCoroutine(nextThrowTime - Time.fixedTime));
        PrepareRightBall();

        yield return StartCoroutine(RightThrowCoroutine(rightAirTime));
        yield return StartCoroutine(RightCatchCoroutine());
        yield return StartCoroutine(RightRelaxCoroutine(nextThrowTime - Time.fixedTime));

        while (IsTransitingOrInState())
        {
            PrepareRightHandCatcher();

            yield return StartCoroutine(RightThrowCoroutine(rightAirTime));
            yield return StartCoroutine(RightCatchCoroutine());
            yield return StartCoroutine(RightRelaxCoroutine(nextThrowTime - Time.fixedTime));
        }
        
        // On trick 0 the hand makes a last catch and returns to the animator; only the left hand
        // also resets the ball queue.
        if (JUGCinematics.Instance.GetTrickNumber() == 0)
        {
            yield return StartCoroutine(RightCatchCoroutine());
			MoveRightHandByAnimator(0.25f);
            yield return new WaitForSeconds(0.25f);
        }
    }


    protected override IEnumerator LeftHandCoroutine()
    {
        while (!rightHandReady)
        {
            yield return new WaitForFixedUpdate();
        }

        // For example, a left throw starting at fixedTime 10.0 moves the shared beat to 10.5 s for
        // both hands' relax steps.
        nextThrowTime = Time.fixedTime + timeBetweenThrows;
        yield return StartCoroutine(LeftThrowCoroutine(leftAireTime));
        yield return StartCoroutine(LeftCatchCoroutine());
        yield return StartCoroutine(LeftRelaxCoroutine(nextThrowTime - Time.fixedTime));

        while (IsTransitingOrInState())
        {
            nextThrowTime = Time.fixedTime + timeBetweenThrows;
            PrepareLeftHandCatcher();

            yield return StartCoroutine(LeftThrowCoroutine(leftAireTime));
            yield return StartCoroutine(LeftCatchCoroutine());
            yield return StartCoroutine(LeftRelaxCoroutine(nextThrowTime - Time.fixedTime));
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
    /// One second after start, requests a club unless the state was left or is exiting.
    /// </summary>
    private IEnumerator RequestBallCoroutine()
    {
        yield return new WaitForSeconds(1);
        if(IsInState() && ! IsExitingState())
            clubLauncher.RequestClub();
	}
}
