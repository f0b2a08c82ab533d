/*
 * Follow-up to a fire step that does not start the fire itself. While the state lasts, it watches
 * Animator parameters: it turns the fire off when stopFiring is raised, and fades the head into or
 * out of IK whenever lookAtTarget changes. On leaving the state it clears lookAtTarget, stops the
 * fire, and returns the head to the animator.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class JUGJuggler03FireResult : JUGJuggler03FireAnimation
{
    bool lookingAtTarget = false;

    public override void StartAnim()
    {
        // Does not call base.StartAnim, so headTarget is not moved to fireTo.
        StartCoroutine(FireCoroutine());

        lookingAtTarget = true;
        cmpAnimator.SetBool("lookAtTarget", true);
    }

    protected override IEnumerator FireCoroutine()
    {
        // lookingAtTarget mirrors the last lookAtTarget value seen, so a head fade starts only on
        // a change.
        while (IsTransitingOrInState())
        {
            if (cmpAnimator.GetBool("stopFiring"))
            {
                // stopFiring is reset as soon as it is read, so each raise is handled once.
                cmpAnimator.SetBool("stopFiring", false);
                cmpAnimator.SetTrigger("fireAnim");
                fire.DeactivateFire();
            }

            if (!lookingAtTarget && cmpAnimator.GetBool("lookAtTarget"))
            {
                lookingAtTarget = true;
                if (fireTo != null)
                {
                    headTarget.position = fireTo.position;
                }
                StartCoroutine(bodyIKController.MoveHeadByIKCoroutine(0.5f));
            }
            else if (lookingAtTarget && !cmpAnimator.GetBool("lookAtTarget"))
            {
                lookingAtTarget = false;
                StartCoroutine(bodyIKController.MoveHeadByAnimatorCoroutine(0.5f));
            }

            yield return 0;
        }

        cmpAnimator.SetBool("lookAtTarget", false);

        fire.DeactivateFire();

        yield return StartCoroutine(bodyIKController.MoveHeadByAnimatorCoroutine(1f));
    }
}
