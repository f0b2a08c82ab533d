/*
 * Lets the player aim the fire breath. After the head fades into IK and the fire and its collider
 * are switched on, each frame the first touch, or the held left mouse button, is projected to a
 * point planeDistanceFromCamera in front of the main camera. The head target is moved to that
 * point.
 */
using System.Collections;
using UnityEngine;

public class JUGJuggler03FireUser : JUGJuggler03FireAnimation
{
    public Transform fireOrigin;
    public float planeDistanceFromCamera = 7.18f;

    protected override IEnumerator FireCoroutine()
    {
        yield return StartCoroutine(bodyIKController.MoveHeadByIKCoroutine(0.25f));

        fire.ActivateFire();
        fire.ActivateUserFireCollider();

        while (IsTransitingOrInState() && !IsExitingState())
        {
            // Touch takes precedence over the mouse.
            if (Input.touchCount > 0)
            {
                var touch = Input.GetTouch(0);
                float xPos = touch.position.x;
                float yPos = touch.position.y;

                var fireTo = Camera.main.ScreenToWorldPoint(new Vector3(xPos, yPos, planeDistanceFromCamera));

                headTarget.position = fireTo;
            }
            else if (Input.GetMouseButton(0))
            {
                float xPos = Input.mousePosition.x;
                float yPos = Input.mousePosition.y;

                var fireTo = Camera.main.ScreenToWorldPoint(new Vector3(xPos, yPos, planeDistanceFromCamera));

                headTarget.position = fireTo;
            }
            yield return new WaitForEndOfFrame();
        }
        
        fire.DeactivateUserFireCollider();

        // No transition to fireResult is found at this poit in Animation
        if (!cmpAnimator.GetNextAnimatorStateInfo(1).IsTag("fireResult"))
        {
            fire.DeactivateFire();
            yield return StartCoroutine(bodyIKController.MoveHeadByAnimatorCoroutine(1f));
        }
        else
        {
            // Here the fire and the head IK are left on so that the fireResult state carries on
            // the effect.
            cmpJuggler.cmpMusicManager.RequestTriggerNextClip();
        }
    }
}
