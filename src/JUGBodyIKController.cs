/*
 * Blends a FullBodyBipedIK rig's hands, and a LookAtIK head, between animator-driven and IK-driven
 * poses by fading their weights over time. Awake caches both hand effectors, both arm bend
 * constraints and the LookAtIK. The public coroutines then ramp these weights once per frame, and
 * callers must run them with StartCoroutine. Hand fades are keyed on the arm bend weight and head
 * fades on IKPositionWeight, so a fade only starts from the opposite end of the range. Hand
 * targets are set separately through the two target setters.
 */
using System.Collections;
using RootMotion.FinalIK;
using UnityEngine;

[RequireComponent(typeof(FullBodyBipedIK))]
public class JUGBodyIKController : MonoBehaviour
{
    FullBodyBipedIK bodyIKCmp;
    IKEffector rightHandEffector;
    IKEffector leftHandEffector;
    IKConstraintBend rightArmBend;
    IKConstraintBend leftArmBend;
    LookAtIK lookAtIKCmp;

    void Awake()
    {
        bodyIKCmp = GetComponent<FullBodyBipedIK>();
        rightHandEffector = bodyIKCmp.solver.rightHandEffector;
        leftHandEffector = bodyIKCmp.solver.leftHandEffector;
        rightArmBend = bodyIKCmp.solver.rightArmChain.bendConstraint;
        leftArmBend = bodyIKCmp.solver.leftArmChain.bendConstraint;
        // If no LookAtIK is on this object, this stays null and the head coroutines throw on first
        // use.
        lookAtIKCmp = GetComponent<LookAtIK>();
    }

    public IEnumerator MoveRightHandByIKCoroutine(float time)
    {
        return MoveHandByIKCoroutine(rightHandEffector, rightArmBend, time);
    }

    public IEnumerator MoveLeftHandByIKCoroutine(float time)
    {
        return MoveHandByIKCoroutine(leftHandEffector, leftArmBend, time);
    }

    public IEnumerator MoveRightHandByAnimatorCoroutine(float time)
    {
        return MoveHandByAnimatorCoroutine(rightHandEffector, rightArmBend, time);
    }

    public IEnumerator MoveLeftHandByAnimatorCoroutine(float time)
    {
        return MoveHandByAnimatorCoroutine(leftHandEffector, leftArmBend, time);
    }

    public void SetRightHandTarget(Transform target)
    {
        // This target takes effect as the effector weights rise during the IK fade.
        rightHandEffector.target = target;
    }

    public void SetLeftHandTarget(Transform target)
    {
        leftHandEffector.target = target;
    }

    public IEnumerator MoveHeadByIKCoroutine(float time)
    {
        // If the head is already fully on IK, there is nothing to do. The weight rises as 1 -
        // time/maxTime: with time 0.5 and 0.1 s frames it goes 0, 0.2, 0.4, 0.6, 0.8, and then the
        // final line pins it at 1.
        if (lookAtIKCmp.solver.IKPositionWeight != 1f)
        {
            // A time of zero or less skips the loop, so the weight jumps straight to its end value
            // and no division by zero happens.
            float maxTime = time;
            while (time > 0f)
            {
                float percent = time / maxTime;
                lookAtIKCmp.solver.IKPositionWeight = 1f - percent;
                time -= Time.deltaTime;
                yield return 0;
            }
            lookAtIKCmp.solver.IKPositionWeight = 1f;
        }
    }

    public IEnumerator MoveHeadByAnimatorCoroutine(float time)
    {
        if (lookAtIKCmp.solver.IKPositionWeight != 0f)
        {
            float maxTime = time;
            while (time > 0f)
            {
                float percent = time / maxTime;
                lookAtIKCmp.solver.IKPositionWeight = percent;
                time -= Time.deltaTime;
                yield return 0;
            }
            lookAtIKCmp.solver.IKPositionWeight = 0f;
        }
    }

    IEnumerator MoveHandByIKCoroutine(IKEffector effector, IKConstraintBend bend, float time)
    {
        // The fade only starts from a bend weight of exactly zero, so a call made while another
        // fade is midway changes nothing.
        if (bend.weight == 0f)
        {
            float maxTime = time;
            while (time > 0f)
            {
                float percent = time / maxTime;

                // Position, rotation and bend share one value, so the hand's reach and the elbow
                // bend blend in together.
                effector.positionWeight = 1f - percent;
                effector.rotationWeight = 1f - percent;
                bend.weight = 1f - percent;

                time -= Time.deltaTime;
                yield return 0;
            }

            effector.positionWeight = 1f;
            effector.rotationWeight = 1f;
            bend.weight = 1f;
        }
    }

    IEnumerator MoveHandByAnimatorCoroutine(IKEffector effector, IKConstraintBend bend, float time)
    {
        // The fade only starts from a bend weight of exactly one. The weights then fall as
        // time/maxTime, and the final lines pin them at zero.
        if (bend.weight == 1f)
        {
            float maxTime = time;
            while (time > 0f)
            {
                float percent = time / maxTime;

                effector.positionWeight = percent;
                effector.rotationWeight = percent;
                bend.weight = percent;

                time -= Time.deltaTime;
                yield return 0;
            }

            effector.positionWeight = 0f;
            effector.rotationWeight = 0f;
            bend.weight = 0f;
        }
    }
}
