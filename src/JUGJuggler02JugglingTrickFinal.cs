/*
 * Drives a two-handed juggling routine that pauses for a dance. Each hand coroutine runs a
 * scripted series of throws, catches and pauses toward the other hand's catch position. Partway
 * through, each hand switches to the animator and sets its ready flag; when both flags are set,
 * TriggerDance fires. After danceTime, both hands return to IK and catch again. The right hand
 * coroutine sets the throw deadlines that both coroutines wait on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JUGJuggler02JugglingTrickFinal: JUGJugglerHandsAnimBase {
	public JUGJugglerHandCatcher rightHandCatchPosition;
	public JUGJugglerHandCatcher leftHandCatchPosition;
    public string[] danceTriggers;
   

    public JUGJugglerMusicManager musicManager;

    public float airTime = 0.5f;
    public float longAirTime = 0.5f;
    public float throwTime = 0.15f;
    public float danceTime= 3f;
    public int balls= 5;
    public float cicleTime = 2.5f;

    float timeBetweenThrows;
    float nextRightThrowTime;
    float nextLeftThrowTime;

    /// <summary>
    /// Index of the next danceTriggers entry to fire; TriggerDance advances it.
    /// </summary>
    int currentDanceTrigger;
    /// <summary>
    /// Each hand sets its flag at the dance pose, and TriggerDance clears both so the dance fires
    /// once per pair of arrivals.
    /// </summary>
    bool rightHandReady;
    bool leftHandReady;

    public override void Start() {
        base.Start();
        // With the defaults, 2.5 / (2 * 5) gives 0.25 s between throws.
        timeBetweenThrows = cicleTime / (2 * balls);
    }

    protected override IEnumerator RightHandCoroutine(){

        // Both deadlines are fixed here from the start time, for example start + 0.25 and start +
        // 0.5. The left hand coroutine reads nextLeftThrowTime at its end, so it relies on this
        // having run.
        nextLeftThrowTime = Time.fixedTime + timeBetweenThrows;
        nextRightThrowTime = Time.fixedTime + 2f * timeBetweenThrows;

        yield return StartCoroutine(rightHandController.ThrowBall(leftHandCatchPosition,longAirTime,throwTime));
        yield return StartCoroutine(rightHandController.CatchBall(rightHandCatchPosition,0f));

        // Waits only for whatever time remains until nextRightThrowTime.
        yield return StartCoroutine(rightHandController.Relax(nextRightThrowTime-Time.fixedTime));

        yield return StartCoroutine(rightHandController.ThrowBall(leftHandCatchPosition,longAirTime,throwTime));

        MoveRightHandByAnimator(0.25f);
        rightHandReady= true;
        // Whichever hand arrives second sees both flags set and fires the dance.
        if (rightHandReady && leftHandReady){
            TriggerDance();
        }
        yield return StartCoroutine(rightHandController.Relax(danceTime));

        // Restores IK and head IK so the hand can catch after the dance.
        MoveRightHandByIK(0.25f);
        cmpAnimator.SetBool("headIK",true);
        yield return StartCoroutine(rightHandController.CatchBall(rightHandCatchPosition,0f));
      
      

    }

    protected override IEnumerator LeftHandCoroutine(){

        yield return StartCoroutine(leftHandController.ThrowBall(rightHandCatchPosition,longAirTime,throwTime));
        yield return StartCoroutine(leftHandController.CatchBall(leftHandCatchPosition,0f));

        yield return StartCoroutine(leftHandController.Relax(0.3f));
        yield return StartCoroutine(leftHandController.ThrowBall(rightHandCatchPosition,longAirTime,throwTime));
        yield return StartCoroutine(leftHandController.CatchBall(leftHandCatchPosition,0f));

        yield return StartCoroutine(leftHandController.Relax(0.3f));
        yield return StartCoroutine(leftHandController.ThrowBall(rightHandCatchPosition,longAirTime,throwTime));
        cmpAnimator.SetBool("headIK",false);
        MoveLeftHandByAnimator(0.25f);
        leftHandReady= true;
        if (rightHandReady && leftHandReady){
            TriggerDance();
        }
        yield return StartCoroutine(leftHandController.Relax(danceTime));
        MoveLeftHandByIK(0.25f);
        yield return StartCoroutine(leftHandController.CatchBall(leftHandCatchPosition,0f));

        // Ends aligned to the deadline set by the right hand coroutine.
        yield return StartCoroutine(leftHandController.Relax(nextLeftThrowTime-Time.fixedTime));
    }

    public void TriggerDance(){
        
        // danceTriggers needs at least one entry for this index. The modulo wraps back to the
        // first trigger after the last.
        cmpAnimator.SetTrigger(danceTriggers[currentDanceTrigger]);
        currentDanceTrigger= (currentDanceTrigger+1) % danceTriggers.Length;
        rightHandReady= false;
        leftHandReady= false;
    }
}
