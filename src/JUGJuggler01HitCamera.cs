/*
 * Animation events load a copy of the next queued ball into a hand bone and later flag it for a
 * throw. Update turns each flag into a coroutine that launches the ball at the main camera. After
 * impactDelay it shows a cracked-glass image, plays a sound and fires the animator's "happy"
 * trigger. The glass fades at 8 seconds and is cleared at 12.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class JUGJuggler01HitCamera : JUGJugglerAnimBase
{
	//Important variables
	public JUGJugglerBallsManager ballsManager;
	public Transform rightHandBone;
	public Transform leftHandBone;
	public Image breakGlassImage;
	private Rigidbody leftBall;
	private Rigidbody rightBall;
	//Debug variables
	private bool throwRightBall = false;
	private bool throwLeftBall = false;
	//Settings variables
	public float force = 10;
	public float impactDelay = 0.25f;

    private void Update() {
		// Each request flag is cleared as it is read, so one event starts exactly one throw
		// coroutine.
		if (throwRightBall) {
			throwRightBall = false;
			StartCoroutine (ThrowBall (rightBall));
		}

		if (throwLeftBall) {
			throwLeftBall = false;
			StartCoroutine (ThrowBall (leftBall));
		}
	}

	public override void StartAnim() {
        base.StartAnim();
	}

	private IEnumerator ThrowBall (Rigidbody ball) {
		ball.isKinematic = false;
		ball.useGravity = false;
		ball.transform.SetParent (null, true);

		Transform target = Camera.main.transform;
		Vector3 direction = (target.position - ball.position).normalized;
		// Because gravity is off, the impulse sends the ball in a straight line at a speed of
		// force divided by the ball's mass.
		ball.AddForce (direction * force, ForceMode.Impulse);

		JUGJuggler01ExplosiveBall explosiveBall = ball.gameObject.AddComponent<JUGJuggler01ExplosiveBall> ();
		// With no effect and no sound, the added explosive ball only removes the ball once it
		// comes within distanceToHit of the camera, or when its timer expires.
		explosiveBall.explosionPrefab = null;
		explosiveBall.soundName = null;
		explosiveBall.target = target;

		yield return new WaitForSeconds (impactDelay);

		Color glassColor = breakGlassImage.color;
		glassColor.a = 1;
		breakGlassImage.color = glassColor;
		// CrossFadeAlpha keeps its own alpha separate from the color, so it is reset to fully
		// opaque at once here; otherwise an earlier fade-out would keep the glass hidden.
		breakGlassImage.CrossFadeAlpha (1, 0, true);
		cmpAnimator.speed = 1;
		cmpAnimator.SetTrigger ("happy");

		MasterAudio.PlaySoundAndForget ("BreakGlass");

		Invoke ("CrossFadeGlass", 8);
		Invoke ("HideGlass", 12);
	}

	private void CrossFadeGlass () {
		breakGlassImage.CrossFadeAlpha (0, 0.5f, true);
	}

	private void HideGlass () {
		Color glassColor = breakGlassImage.color;
		glassColor.a = 0;
		breakGlassImage.color = glassColor;
	}

	public void RightLoadBallToThrowToCamera () {
		rightBall = Instantiate (ballsManager.NextBallFromCommonQueue ().GetComponent<Rigidbody> ()) as Rigidbody;
		rightBall.gameObject.SetActive (true);
		rightBall.isKinematic = true;
		rightBall.transform.SetParent (rightHandBone);
		rightBall.transform.localPosition = Vector3.zero;
	}


	public void RightThrowBallToCamera () {
		throwRightBall = true;
	}

	public void LeftLoadBallToThrowToCamera () {
		leftBall = Instantiate (ballsManager.NextBallFromCommonQueue ().GetComponent<Rigidbody> ()) as Rigidbody;
		leftBall.gameObject.SetActive (true);
		leftBall.isKinematic = true;
		leftBall.transform.SetParent (leftHandBone);
		leftBall.transform.localPosition = Vector3.zero;
	}

	public void LeftThrowBallToCamera () {
		throwLeftBall = true;
	}
}
