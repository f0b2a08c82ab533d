/*
 * Adds a cracked-glass overlay to the fire-result step. impactDelay seconds after StartAnim the
 * image is shown and a sound plays. Eight seconds later it fades out, and after twelve seconds it
 * is fully hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class JUGJuggler03HitCamera : JUGJuggler03FireResult
{
    public Image breakGlassImage;
    public float impactDelay = 0.25f;

    public override void StartAnim()
    {
        base.StartAnim();
        StartCoroutine(BreakGlassCoroutine());
    }

    IEnumerator BreakGlassCoroutine()
    {
        yield return new WaitForSeconds(impactDelay);

        Color glassColor = breakGlassImage.color;
        glassColor.a = 1f;
        breakGlassImage.color = glassColor;
        // CrossFadeAlpha works on the CanvasRenderer alpha, which is separate from color, so this
        // resets any earlier fade to 0.
        breakGlassImage.CrossFadeAlpha(1f, 0f, true);

        cmpAnimator.speed = 1f;

        MasterAudio.PlaySoundAndForget("BreakGlass");
        Invoke("CrossFadeGlass", 8f);
        Invoke("HideGlass", 12f);
    }

    void CrossFadeGlass()
    {
        breakGlassImage.CrossFadeAlpha(0f, 0.5f, true);
    }

    void HideGlass()
    {
        Color glassColor = breakGlassImage.color;
        glassColor.a = 0f;
        breakGlassImage.color = glassColor;
    }
}
