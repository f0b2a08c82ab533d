/*
 * Five-ball cascade with a tap prompt. While the state runs, a tap gesture on the root plays the
 * last trick cutscene and the root's Untouchable component is off; StopAnim restores both and
 * hides the arrow. Timing follows the three-ball cascade: hands alternate every
 * cicleTime/(2*balls) seconds, and the right hand sets both hands' next slots. Arriving from the
 * four-ball state adds three scripted right throws before the arrow appears. At trick 0, both
 * hands end with catches and return to animator control, and the left resets the ball queue.
 */
using System.Collections;
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Hit;


public class JUGJuggler01Juggling5Balls : JUGJuggler01HandsAnimBase {
	//Important variables
	public Animator tapArrow;
	private TapGesture tapGesture;
	private Untouchable cmpUntouchable;
	//Debug variables
	private float timeBetweenThrows;
	private float nextRightThrowTime;
	private float nextLeftThrowTime;
	private int rightHandThrows;
	private int leftHandThrows;
	//Settings variables
	public float airTime = 1.1f;
	public int balls = 5;
	public float cicleTime = 2.5f;

	public override void Start () {
		base.Start ();

		// With the defaults, 2.5/(2*5) gives 0.25 seconds between throws, so each hand throws
		// every 0.5 seconds.
		timeBetweenThrows = cicleTime / (2 * balls);
		tapGesture = transform.root.GetComponent<TapGesture> ();
		cmpUntouchable = transform.root.GetComponent<Untouchable> ();
	}

    public override void StartAnim () {
		base.StartAnim ();

        // The handler added here is removed in StopAnim, so each StartAnim needs a matching
        // StopAnim, or handlers stack and a tap triggers the cutscene call more than once.
        tapGesture.Tapped += HandleTapped;
		cmpUntouchable.enabled = false;
	}

    public override void StopAnim () {
		tapArrow.SetBool ("hidden", true);
		cmpUntouchable.enabled = true;
		tapGesture.Tapped -= HandleTapped;
	}
    
    private void HandleTapped(object sender, System.EventArgs e)
    {
		// Taps outside this animator state are ignored even while the handler is attached.
		if (IsInState ()) {
			JUGCinematics.Instance.PlayLastTrickCutscene();
		}
    }

	protected override IEnumerator RightHandCoroutine () {
		rightHandThrows = 0;

		// Animator layer 1 is checked as the coroutine starts, so the entry throws run only when
		// that layer is still in the four-ball state. The middle throw skips its catch, and the
		// tap arrow appears only after all three.
		if (cmpAnimator.GetCurrentAnimatorStateInfo (1).IsName ("Juggling4Balls")) {
			nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
			nextRightThrowTime = Time.fixedTime + 2 * timeBetweenThrows;
			rightHandThrows++;
			yield return StartCoroutine (RightThrowCoroutine (airTime));
			yield return StartCoroutine (RightCatchCoroutine ());
			yield return StartCoroutine (RightRelaxCoroutine (nextRightThrowTime - Time.fixedTime));

			nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
			nextRightThrowTime = Time.fixedTime + 2 * timeBetweenThrows;
			rightHandThrows++;
			yield return StartCoroutine (RightThrowCoroutine (airTime));
			yield return StartCoroutine (RightRelaxCoroutine (nextRightThrowTime - Time.fixedTime));

			nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
			nextRightThrowTime = Time.fixedTime + 2 * timeBetweenThrows;
			rightHandThrows++;
			yield return StartCoroutine (RightThrowCoroutine (airTime));
			yield return StartCoroutine (RightCatchCoroutine ());
			yield return StartCoroutine (RightRelaxCoroutine (nextRightThrowTime - Time.fixedTime));
			tapArrow.SetBool ("hidden", false);
		}

		// As in the three-ball cascade, the right hand keeps throwing after the state ends until
		// its count is higher than the left's.
		while (IsTransitingOrInState () || rightHandThrows <= leftHandThrows) {
			nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
			nextRightThrowTime = Time.fixedTime + 2 * timeBetweenThrows;
			rightHandThrows++;
			yield return StartCoroutine (RightThrowCoroutine (airTime));
			yield return StartCoroutine (RightCatchCoroutine ());
			yield return StartCoroutine (RightRelaxCoroutine (nextRightThrowTime - Time.fixedTime));
		}

		if (JUGCinematics.Instance.GetTrickNumber () == 0) {
			//Move to the idle position to hide the lock when start the inverted animation
			yield return StartCoroutine (RightCatchCoroutine ());
			MoveRightHandByAnimator (0.25f);
			yield return new WaitForSeconds (0.25f);
		}
	}

	protected override IEnumerator LeftHandCoroutine () {
		leftHandThrows = 0;

		yield return StartCoroutine (LeftRelaxCoroutine (nextLeftThrowTime - Time.fixedTime));

		while (IsTransitingOrInState ()) {
			leftHandThrows++;
			yield return StartCoroutine (LeftThrowCoroutine (airTime));
			yield return StartCoroutine (LeftCatchCoroutine ());
			yield return StartCoroutine (LeftRelaxCoroutine (nextLeftThrowTime - Time.fixedTime));
		}

		if (JUGCinematics.Instance.GetTrickNumber () == 0) {
			//Move to the idle position to hide the lock when start the inverted animation
			yield return StartCoroutine (LeftCatchCoroutine ());
			// At trick 0 the left hand makes three catches with 0.1 second rests between them
			// before returning to animator control.
			yield return StartCoroutine (LeftRelaxCoroutine (0.1f));
			yield return StartCoroutine (LeftCatchCoroutine ());
			yield return StartCoroutine (LeftRelaxCoroutine (0.1f));
			MoveLeftHandByAnimator (0.25f);
			yield return new WaitForSeconds (0.25f);
			ballsManager.ResetQueue(1.5f);
		}
	}
}
