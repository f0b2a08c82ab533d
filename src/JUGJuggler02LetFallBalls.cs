/*
 * Drops the clubs. StartAnim cancels any pending club request, eases the camera back to its Start
 * position over 1 s, fades the music, and returns the head and hands to the animator over 0.25 s.
 * On each frame that layer 1 is in mecanimState, LetBallsFall is called on the clubs manager.
 * StopAnim resets both catchers and the queue.
 */
using DG.Tweening;
using UnityEngine;

public class JUGJuggler02LetFallBalls : JUGJugglerAnimBase
{
    public JUGJugglerBallsManager clubsManager;
    public JUGCameraClubLauncher clubLauncher;

    public JUGJugglerHandCatcher rightCatcher;
    public JUGJugglerHandCatcher leftCatcher;
    private Vector3 originalCameraPosition;

    public override void Start()
    {
        originalCameraPosition = Camera.main.transform.position;
    }

    private void Update()
    {
        if (cmpAnimator.GetCurrentAnimatorStateInfo(1).IsName(mecanimState))
        {
            clubsManager.LetBallsFall();
        }
    }

    public override void StartAnim()
    {
        clubLauncher.CancelRequest();
        Camera.main.transform.DOMove(originalCameraPosition, 1);
        JUGJugglerMusicManager.CurrentManager.FadeAndStopJugglerMusic();
		StartCoroutine(bodyIKController.MoveHeadByAnimatorCoroutine(0.25f));
		StartCoroutine(bodyIKController.MoveLeftHandByAnimatorCoroutine(0.25f));
		StartCoroutine(bodyIKController.MoveRightHandByAnimatorCoroutine(0.25f));
    }

    public override void StopAnim()
    {
        leftCatcher.ResetCatcher();
        rightCatcher.ResetCatcher();
        clubsManager.ResetQueue(0);
    }
}
