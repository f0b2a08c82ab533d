/*
 * Finale step where the juggler bats a launched ball into the camera. StartAnim blocks cutscenes,
 * shows the club and requests a ball. When BallLaunched is called, the coroutine doubles animator
 * speed, redirects the launcher's rigidbody at hitTarget without gravity and, after impactDelay,
 * shows the broken-glass overlay, restores gravity and speed and plays the happy animation. 2.5 s
 * later the club is hidden and the end cutscene plays, and delayed Invokes reallow cutscenes at 4
 * s, fade the glass at 8 s and zero its colour alpha at 12 s.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class JUGJuggler02HitBallsReady : JUGJugglerAnimBase {

	public JUGCameraBallLauncher ballLauncher;
	public Transform club;
	public Transform hitTarget;
	public float impactDelay = 0.1f;
	public float ballVelocity = 0;
	public UnityEngine.UI.Image breakGlassImage;
	public CinemaDirector.Cutscene endCutscene;

	public JUGJugglerMusicManager musicManager;

	public override void StartAnim() {
		base.StartAnim();
		JUGCinematics.Instance.disallowCutscenes = true;

		club.gameObject.SetActive(true);
		ballLauncher.RequestBall();
	}

	public void BallLaunched() {
		StartCoroutine(HitBallsCoroutine());
	}

	IEnumerator HitBallsCoroutine() {
		cmpAnimator.speed = 2;
		cmpAnimator.SetTrigger("hitBalls");

		Vector3 direction = hitTarget.position - ballLauncher.transform.position;
		ballLauncher.rigidbody.useGravity = false;
		// Velocity is zeroed first, so the VelocityChange leaves the ball moving at exactly
		// ballVelocity toward hitTarget; with the default of 0, the ball simply stops.
		ballLauncher.rigidbody.velocity = Vector3.zero;
		ballLauncher.rigidbody.AddForce(direction.normalized * ballVelocity, ForceMode.VelocityChange);
		musicManager.PlayJugglerAdd1();

		MasterAudio.PlaySoundAndForget("HitBall");
		yield return new WaitForSeconds(impactDelay);
		
		Color glassColor = breakGlassImage.color;
		glassColor.a = 1.0f;
		breakGlassImage.color = glassColor;
		// The colour alpha and the CanvasRenderer alpha are separate; both are set to 1 here, and
		// later CrossFadeGlass fades the renderer alpha while HideGlass zeroes the colour alpha.
		breakGlassImage.CrossFadeAlpha(1, 0, true);
		ballLauncher.Hide(false);
		ballLauncher.rigidbody.useGravity = true;
		cmpAnimator.speed = 1;
		cmpAnimator.SetTrigger("happy");

		MasterAudio.PlaySoundAndForget("BreakGlass");
		yield return new WaitForSeconds(2.5f);


		club.gameObject.SetActive(false);

		endCutscene.Play();
		Invoke("CrossFadeGlass", 8.0f);
		Invoke("HideGlass", 12.0f);
		Invoke("ReallowCutscenes", 4.0f);
	}

	void CrossFadeGlass() {
		breakGlassImage.CrossFadeAlpha(0, 0.5f, true);
	}

	void HideGlass() {
		Color glassColor = breakGlassImage.color;
		glassColor.a = 0;
		breakGlassImage.color = glassColor;
	}

	public void ReallowCutscenes() {
		JUGCinematics.Instance.disallowCutscenes = false;
	}
}
