/*
 * Runs a five-club pattern on an alternating right-left schedule, where the right hand writes both
 * next throw times and the left hand relaxes until its own. When the animator's layer 1 is in the
 * Juggling4Balls state, the right hand first runs three transitional throws, with PrepareRightBall
 * called before the second. While the animation runs, a tap on the root's TapGesture plays the
 * last trick cutscene and the root's Untouchable is disabled; StopAnim undoes both. After the
 * loops, each hand finishes with catches and returns to the animator unless layer 1's next state
 * is tagged jugglingTag.
 */
using System.Collections;
using TouchScript.Gestures;
using TouchScript.Hit;
using UnityEngine;

public class JUGJuggler02Juggling5Clubs : JUGJuggler02HandsAnimBase
{
    private float timeBetweenThrows;

    private float nextRightThrowTime;
    private float nextLeftThrowTime;
    private int rightHandThrows;
    private int leftHandThrows;

    private TapGesture tapGesture;
    private Untouchable cmpUntouchable;
    public float airTime = 1.1f;
    public int balls = 5;
    public float cicleTime = 2.5f;


    public override void Start()
    {
        base.Start();
        // With cicleTime 2.5 and balls 5, this gives 2.5 / (2 * 5) = 0.25 s between alternating
        // throws.
        timeBetweenThrows = cicleTime / (2 * balls);
        // Both components are read from the root object itself, not from its children.
        tapGesture = transform.root.GetComponent<TapGesture>();
        cmpUntouchable = transform.root.GetComponent<Untouchable>();
    }

    public override void StartAnim()
    {
        base.StartAnim();
        // Paired with the removal of the handler in StopAnim.
        tapGesture.Tapped += HandleTapped;
        cmpUntouchable.enabled = false;
    }

    public override void StopAnim()
    {
        tapGesture.Tapped -= HandleTapped;
        cmpUntouchable.enabled = true;
    }

    private void HandleTapped(object sender, System.EventArgs e)
    {
        // Taps that arrive while not in the state are ignored.
        if(IsInState())
            JUGCinematics.Instance.PlayLastTrickCutscene();
    }

    protected override IEnumerator RightHandCoroutine()
    {
        rightHandThrows = 0;

        if (cmpAnimator.GetCurrentAnimatorStateInfo(1).IsName("Juggling4Balls"))
        {
            nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
            nextRightThrowTime = Time.fixedTime + 2 * timeBetweenThrows;
            rightHandThrows++;
            yield return StartCoroutine(RightThrowCoroutine(airTime));
            yield return StartCoroutine(RightCatchCoroutine());
            yield return StartCoroutine(RightRelaxCoroutine(nextRightThrowTime - Time.fixedTime));

            nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
            nextRightThrowTime = Time.fixedTime + 2 * timeBetweenThrows;
            rightHandThrows++;
            // The throw that follows PrepareRightBall has no catch step.
            PrepareRightBall();

            yield return StartCoroutine(RightThrowCoroutine(airTime));
            yield return StartCoroutine(RightRelaxCoroutine(nextRightThrowTime - Time.fixedTime));

            nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
            nextRightThrowTime = Time.fixedTime + 2 * timeBetweenThrows;
            rightHandThrows += 1;
            yield return StartCoroutine(RightThrowCoroutine(airTime));
            yield return StartCoroutine(RightCatchCoroutine());
            yield return StartCoroutine(RightRelaxCoroutine(nextRightThrowTime - Time.fixedTime));
        }

        // The loop ends only once the state is over and the right hand is one throw ahead of the
        // left.
        while (IsTransitingOrInState() || rightHandThrows <= leftHandThrows)
        {
            nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
            nextRightThrowTime = Time.fixedTime + 2 * timeBetweenThrows;
            rightHandThrows += 1;

            yield return StartCoroutine(RightThrowCoroutine(airTime));
            yield return StartCoroutine(RightCatchCoroutine());
            yield return StartCoroutine(RightRelaxCoroutine(nextRightThrowTime - Time.fixedTime));
        }

        if (!cmpAnimator.GetNextAnimatorStateInfo(1).IsTag(jugglingTag))
        {
            yield return StartCoroutine(RightCatchCoroutine());
			MoveRightHandByAnimator(0.25f);
            yield return new WaitForSeconds(0.25f);
        }
    }

    protected override IEnumerator LeftHandCoroutine()
    {
        leftHandThrows = 0;

        // The left hand's first wait uses the nextLeftThrowTime last written by the right hand.
        yield return StartCoroutine(LeftRelaxCoroutine(nextLeftThrowTime - Time.fixedTime));

        while (IsTransitingOrInState())
        {
            leftHandThrows++;
            yield return StartCoroutine(LeftThrowCoroutine(airTime));
            yield return StartCoroutine(LeftCatchCoroutine());
            yield return StartCoroutine(LeftRelaxCoroutine(nextLeftThrowTime - Time.fixedTime));
        }

        // When leaving juggling, the left hand makes two catches 0.1 s apart before release, then
        // resets the queue with no delay.
        if (!cmpAnimator.GetNextAnimatorStateInfo(1).IsTag(jugglingTag))
        {
            yield return StartCoroutine(LeftCatchCoroutine());
            yield return StartCoroutine(LeftRelaxCoroutine(0.1f));
            yield return StartCoroutine(LeftCatchCoroutine());
            yield return StartCoroutine(LeftRelaxCoroutine(0.1f));
			MoveLeftHandByAnimator(0.25f);
            yield return new WaitForSeconds(0.25f);
            ballsManager.ResetQueue(0);
        }
    }
}
