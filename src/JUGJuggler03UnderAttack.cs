/*
 * Tweens the camera back over one second to where it was at Start. It also fades the juggler music
 * and returns the head and both hands to the animator over a quarter second.
 */
using DG.Tweening;
using UnityEngine;

public class JUGJuggler03UnderAttack : JUGJugglerAnimBase
{
    Vector3 originalCameraPosition;

    public override void Start()
    {
        originalCameraPosition = Camera.main.transform.position;
    }

    public override void StartAnim()
    {
        Camera.main.transform.DOMove(originalCameraPosition, 1f);
        JUGJugglerMusicManager.CurrentManager.FadeAndStopJugglerMusic();
        StartCoroutine(bodyIKController.MoveHeadByAnimatorCoroutine(0.25f));
        StartCoroutine(bodyIKController.MoveLeftHandByAnimatorCoroutine(0.25f));
        StartCoroutine(bodyIKController.MoveRightHandByAnimatorCoroutine(0.25f));
    }
}
