/*
 * Runs an idle "bored" sequence for the juggler. After timeToBeBored seconds during which
 * cutscenes can play, Update asks JUGCinematics for the bored cutscene. StartAnim blocks other
 * cutscenes, returns the camera, head and hands to their animator poses, listens for taps on the
 * juggler and on objects tagged Car, and starts a bubble loop that arms a single tap. StopAnim
 * reverses the subscriptions, the Untouchable and windBoard changes and the cutscene block, and
 * sets canFire.
 */
using System;
using System.Collections;
using DG.Tweening;
using TouchScript.Gestures;
using TouchScript.Hit;
using UnityEngine;

public class JUGJuggler03BoredInteraction : JUGJugglerAnimBase
{
    public ParticleSystem bubblesParticle;
    public float timeToBeBored = 10f;
    public Transform windBoard;

    Vector3 originalCameraPosition;

    bool waitForFirstTap = false;
    bool waitForSecondTap = false;

    TapGesture cmpTapGesture;
    Untouchable cmpUntouchable;

    float timeToBeBoredAccum = 0f;
    bool boredEnabled;

    public override void Start()
    {
        cmpTapGesture = transform.root.GetComponent<TapGesture>();
        cmpUntouchable = transform.root.GetComponent<Untouchable>();
        // Captured here so that StartAnim can tween the camera back to it.
        originalCameraPosition = Camera.main.transform.position;
    }

    void Update()
    {
        if (cmpAnimator.GetCurrentAnimatorStateInfo(1).IsName("Bored"))
        {
        }

        if (JUGCinematics.Instance.CanPlayCutscene())
        {
            // With timeToBeBored at 10, about ten seconds of cutscene-ready frames in a row are
            // needed. Any frame in which cutscenes cannot play resets the count.
            timeToBeBoredAccum += Time.deltaTime;
            if (timeToBeBoredAccum > timeToBeBored)
            {
                JUGCinematics.Instance.PlayBoredCutscene();
            }
        }
        else
        {
            timeToBeBoredAccum = 0f;
        }
    }

    public override void StartAnim()
    {
        boredEnabled = true;
        JUGCinematics.Instance.disallowCutscenes = true;
        Camera.main.transform.DOMove(originalCameraPosition, 1f);
        JUGJugglerMusicManager.CurrentManager.FadeAndStopJugglerMusic();
        StartCoroutine(bodyIKController.MoveHeadByAnimatorCoroutine(0.25f));
        StartCoroutine(bodyIKController.MoveLeftHandByAnimatorCoroutine(0.25f));
        StartCoroutine(bodyIKController.MoveRightHandByAnimatorCoroutine(0.25f));


        cmpTapGesture.Tapped += HandleTapped;

        GameObject[] cars = GameObject.FindGameObjectsWithTag("Car");
        foreach (var car in cars)
        {
            // Every Car-tagged object must carry a TapGesture, or GetComponent returns null and
            // this line throws.
            car.GetComponent<TapGesture>().Tapped += HandleCarTapped;
        }


        cmpUntouchable.enabled = false;

        windBoard.gameObject.SetActive(false);

        StartCoroutine(BoredCoroutine());
    }

    public override void StopAnim()
    {
        boredEnabled = false;
        cmpTapGesture.Tapped -= HandleTapped;
        // Cars are looked up again here. Removing a handler that was never added does nothing.
        GameObject[] cars = GameObject.FindGameObjectsWithTag("Car");
        foreach (var car in cars)
        {
            car.GetComponent<TapGesture>().Tapped -= HandleCarTapped;
        }


        cmpUntouchable.enabled = true;

        JUGCinematics.Instance.disallowCutscenes = false;

        windBoard.gameObject.SetActive(true);

        cmpAnimator.SetBool("canFire", true);
    }

    void HandleTapped(object sender, EventArgs e)
    {
        if (waitForFirstTap)
        {
            // Clearing the flag first makes any repeated tap before the next bubbles do nothing.
            waitForFirstTap = false;
            MasterAudio.PlaySoundAndForget("Knock");
            Invoke("FirstKnockEffect", 0.5f);
        }
    }

    void HandleCarTapped(object sender, EventArgs e)
    {
        if (waitForFirstTap)
        {
            waitForFirstTap = false;
            // This behaves the same as a tap on the juggler, but without the knock sound.
            Invoke("FirstKnockEffect", 0.5f);
        }
    }

    void FirstKnockEffect()
    {
        // Half a second after the tap, the Animator's bored flag is cleared.
        cmpAnimator.SetBool("bored", false);
    }

    IEnumerator BoredCoroutine()
    {
        // boredEnabled is checked only at the top of the loop, so a pass already running finishes
        // after StopAnim.
        while (boredEnabled)
        {
            cmpAnimator.SetTrigger("fireAnim");
            yield return new WaitForSeconds(1f);
            // Bubbles and the tap window happen only if the Animator is in the expected state
            // after the one-second wait.
            if (IsInState())
            {
                bubblesParticle.Play();
                MasterAudio.PlaySoundAndForget("Bubbles");
                waitForFirstTap = true;
                yield return new WaitForSeconds(2f);
            }
            cmpAnimator.SetTrigger("fireAnim");
            if (IsInState())
            {
                yield return new WaitForSeconds(1f);
                cmpAnimator.SetTrigger("sad");
                yield return new WaitForSeconds(3f);
            }
        }
    }

    void StopSmoking()
    {
        bubblesParticle.Stop(false);
    }
}
