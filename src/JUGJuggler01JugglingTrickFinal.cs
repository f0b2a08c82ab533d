/*
 * Closing trick. Each hand makes long crossing throws to the other hand's catcher, hands control
 * to the animator for a dance, then returns to IK to catch. Each hand sets its ready flag after
 * its last throw, and whichever sets it second fires TriggerDance, which cycles the dance triggers
 * and clears both flags. The right hand throws twice; the left throws three times with 0.3 second
 * rests. The left turns headIK off before the dance and the right turns it back on afterward.
 */
using System.Collections;
using UnityEngine;


public class JUGJuggler01JugglingTrickFinal : JUGJugglerHandsAnimBase
{
	//Important variables
	public JUGJugglerHandCatcher rightHandCatchPosition;
	public JUGJugglerHandCatcher leftHandCatchPosition;
	public string[] danceTriggers;
	public JUGJugglerMusicManager musicManager;
	public Animator tapArrow;
	//Debug variables
	private float timeBetweenThrows;
	private float nextRightThrowTime;
	private float nextLeftThrowTime;
    private int currentDanceTrigger;
	private bool rightHandReady;
	private bool leftHandReady;
	//Settings variables
	public float airTime = 0.5f;
	public float longAirTime = 0.5f;
	public float throwTime = 0.15f;
	public float danceTime = 3;
	public int balls = 5;
	public float cicleTime = 2.5f;

	public override void Start () {
		base.Start ();

		timeBetweenThrows = cicleTime / (2 * balls);
	}

	public override void StartAnim () {
		base.StartAnim ();

		tapArrow.SetBool ("hidden", true);
	}

	protected override IEnumerator RightHandCoroutine () {
		// The schedule is set once here; only the right hand's first relax and the left hand's
		// final relax read it.
		nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
		nextRightThrowTime = Time.fixedTime + 2 * timeBetweenThrows;

        yield return StartCoroutine (rightHandController.ThrowBall (leftHandCatchPosition, longAirTime, throwTime));

        yield return StartCoroutine (rightHandController.CatchBall (rightHandCatchPosition, 0));
	
        yield return StartCoroutine (rightHandController.Relax (nextRightThrowTime - Time.fixedTime));

        yield return StartCoroutine (rightHandController.ThrowBall (leftHandCatchPosition, longAirTime, throwTime));

		MoveRightHandByAnimator (0.25f);
    
		rightHandReady = true;

		if (rightHandReady && leftHandReady) {
			TriggerDance ();
		}
		
		// The hand rests for danceTime, 3 seconds by default, while the animator drives it through
		// the dance.
		yield return StartCoroutine (rightHandController.Relax (danceTime));
		
		MoveRightHandByIK (0.25f);
		cmpAnimator.SetBool ("headIK", true);
		
		yield return StartCoroutine (rightHandController.CatchBall (rightHandCatchPosition, 0));
	}

	protected override IEnumerator LeftHandCoroutine () {
        yield return StartCoroutine (leftHandController.ThrowBall (rightHandCatchPosition, longAirTime, throwTime));
        
        yield return StartCoroutine (leftHandController.CatchBall (leftHandCatchPosition, 0));
	
        yield return StartCoroutine (leftHandController.Relax (0.3f));
       
        yield return StartCoroutine (leftHandController.ThrowBall (rightHandCatchPosition, longAirTime, throwTime));
        
        yield return StartCoroutine (leftHandController.CatchBall (leftHandCatchPosition, 0));
	
        yield return StartCoroutine (leftHandController.Relax (0.3f));
        
        yield return StartCoroutine (leftHandController.ThrowBall (rightHandCatchPosition, longAirTime, throwTime));
		
		cmpAnimator.SetBool ("headIK", false);

		MoveLeftHandByAnimator(0.25f);

		leftHandReady = true;

		if (rightHandReady && leftHandReady) {
			TriggerDance ();
		}
		
        yield return StartCoroutine (leftHandController.Relax (danceTime));
      
         MoveLeftHandByIK (0.25f);
        
        yield return StartCoroutine (leftHandController.CatchBall (leftHandCatchPosition, 0));
     
        yield return StartCoroutine (leftHandController.Relax (nextLeftThrowTime - Time.fixedTime));
	}

    public void TriggerDance () {
		cmpAnimator.SetTrigger (danceTriggers [currentDanceTrigger]);
		// The index wraps around, so with three triggers it goes 0, 1, 2, 0 and successive runs
		// take each dance in turn.
		currentDanceTrigger = (currentDanceTrigger + 1) % danceTriggers.Length;
		rightHandReady = false;
		leftHandReady = false;
    }
}
