/*
 * Base fire-breath step. StartAnim aims the head target at fireTo if one is set, fades the head
 * into IK, starts the fire, and waits until the Animator leaves the state. It then stops the fire
 * and fades the head back. Subclasses override StartAnim or FireCoroutine.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class JUGJuggler03FireAnimation : JUGJugglerAnimBase
{
    public Transform headTarget;
    public Transform fireTo;

    protected JUGJuggler03Fire fire;

    public override void Start()
    {
        base.Start();

        fire = transform.root.GetComponentInChildren<JUGJuggler03Fire>();
    }

    public override void StartAnim()
    {
        if (fireTo != null)
        {
            headTarget.position = fireTo.position;
        }

        StartCoroutine(FireCoroutine());
    }

    protected virtual IEnumerator FireCoroutine()
    {
        // Yielding a started coroutine waits for it to finish, so the fire starts only once the
        // head is fully on IK.
        yield return StartCoroutine(bodyIKController.MoveHeadByIKCoroutine(0.25f));

        fire.ActivateFire();

        while (IsTransitingOrInState())
        {
            yield return 0;
        }

        fire.DeactivateFire();

        yield return StartCoroutine(bodyIKController.MoveHeadByAnimatorCoroutine(1f));
    }
}
