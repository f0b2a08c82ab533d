/*
 * Fire-ball variant. On top of the base fire sequence it plays an extra music cue and sets the
 * static flag read by every fire-ball target. Stopping re-allows cutscenes.
 */
using UnityEngine;

public class JUGJuggler03FireBalls : JUGJuggler03FireAnimation
{
    public JUGJugglerMusicManager musicManager;
    

    public override void StartAnim()
    {
        base.StartAnim();
        musicManager.PlayJugglerAdd2();
        JUGJuggler03FireBallsTarget.EnableFire = true;
    }

    public override void StopAnim()
    {
        base.StopAnim();
        JUGCinematics.Instance.disallowCutscenes = false;
    }
}
