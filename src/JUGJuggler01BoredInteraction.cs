/*
 * Runs while the juggler is in its bored state. It lets the balls fall, tweens the camera back,
 * fades the music and, after whistleTime, waits for two taps on the juggler or on any "Car"-tagged
 * object. The first tap turns him back, and the second turns him sideways, clears the bored flags
 * and shows windBoard. Separately, Update counts how long cutscenes may play and then requests the
 * bored cutscene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using TouchScript.Gestures;
using TouchScript.Hit;

public class JUGJuggler01BoredInteraction : JUGJugglerAnimBase {

	public JUGJugglerBallsManager ballsManager;
	public JUGCameraBallLauncher ballLauncher;
	public float whistleTime = 1.5f;
	public JUGJugglerHandCatcher rightCatcher;
	public JUGJugglerHandCatcher leftCatcher;

	public ParticleSystem heartParticle;
	public Transform windBoard;

	Vector3 originalCameraPosition;
	TapGesture cmpTapGesture;
	Untouchable cmpUntouchable;

	bool waitForFirstTap;
	bool waitForSecondTap;

	public float timeToBeBored = 10;
	float timeToBeBoredAccum;

	public override void Start ()
	{
		// This replaces the base Start and caches the root's tap gesture, its Untouchable and the
		// camera position that StartAnim tweens back to.
		cmpTapGesture = transform.root.GetComponent<TapGesture>();
		cmpUntouchable = transform.root.GetComponent<Untouchable>();

		originalCameraPosition = Camera.main.transform.position;
	}

	void Update ()
	{
		if (cmpAnimator.GetCurrentAnimatorStateInfo(1).IsName("Bored"))
		{
			ballsManager.LetBallsFall();
		}

		if (JUGCinematics.Instance.CanPlayCutscene())
		{
			timeToBeBoredAccum += Time.deltaTime;
			// With timeToBeBored at 10, the cutscene is requested on the first frame past 10
			// seconds and on each later frame while CanPlayCutscene stays true; the count resets
			// only when it returns false.
			if (timeToBeBoredAccum > timeToBeBored)
			{
				JUGCinematics.Instance.PlayBoredCutscene();
			}
		}
		else
		{
			timeToBeBoredAccum = 0;
		}
	}

	public override void StartAnim ()
	{
		JUGCinematics.Instance.disallowCutscenes = true;

		ballLauncher.CancelRequest();
		Camera.main.transform.DOMove(originalCameraPosition, 1f);
		JUGJugglerMusicManager.CurrentManager.FadeAndStopJugglerMusic();

		StartCoroutine(bodyIKController.MoveLeftHandByAnimatorCoroutine(0.25f));
		StartCoroutine(bodyIKController.MoveRightHandByAnimatorCoroutine(0.25f));

		StartCoroutine(BoredCoroutine());

		// Disabling Untouchable lets the root receive taps during this state; StopAnim turns it
		// back on and removes every handler added here.
		cmpUntouchable.enabled = false;
		cmpTapGesture.Tapped += HandleTapped;
		
		GameObject[] cars = GameObject.FindGameObjectsWithTag("Car");
		foreach (GameObject go in cars)
		{
			go.GetComponent<TapGesture>().Tapped += HandleCarTapped;
		}
	}

	public override void StopAnim ()
	{
		cmpUntouchable.enabled = true;
		cmpTapGesture.Tapped -= HandleTapped;

		leftCatcher.ResetCatcher();
		rightCatcher.ResetCatcher();
		JUGCinematics.Instance.disallowCutscenes = false;

		GameObject[] cars = GameObject.FindGameObjectsWithTag("Car");
		foreach (GameObject go in cars)
		{
			go.GetComponent<TapGesture>().Tapped -= HandleCarTapped;
		}
	}

	void HandleTapped (object sender, System.EventArgs e)
	{
		// Taps before BoredCoroutine sets waitForFirstTap do nothing; each step runs its effect
		// 0.5 seconds later through Invoke by method name.
		if (waitForFirstTap)
		{
			waitForFirstTap = false;
			waitForSecondTap = true;
			MasterAudio.PlaySoundAndForget("Knock");
			Invoke("FirstKnockEffect", 0.5f);
		}
		else if (waitForSecondTap)
		{
			waitForSecondTap = false;
			MasterAudio.PlaySoundAndForget("Knock");
			Invoke("SecondKnockEffect", 0.5f);

			windBoard.gameObject.SetActive(true);
		}
	}

	void HandleCarTapped (object sender, System.EventArgs e)
	{
		if (waitForFirstTap)
		{
			waitForFirstTap = false;
			waitForSecondTap = true;
			Invoke("FirstKnockEffect", 0.5f);
		}
		else if (waitForSecondTap)
		{
			waitForSecondTap = false;
			Invoke("SecondKnockEffect", 0.5f);

			windBoard.gameObject.SetActive(true);
		}
	}


	void FirstKnockEffect()
	{
		ballsManager.ResetQueue(0);
		cmpAnimator.SetTrigger("turnBack");
	}

	void SecondKnockEffect()
	{
		transform.rotation = Quaternion.AngleAxis(90f, Vector3.up);
		cmpAnimator.SetBool("lookAtGirl", false);
		cmpAnimator.SetBool("bored", false);
	}

	IEnumerator BoredCoroutine()
	{
		yield return new WaitForSeconds(whistleTime);
		MasterAudio.PlaySoundAndForget("Whistle");
		heartParticle.Play();
		waitForFirstTap = true;
		windBoard.gameObject.SetActive(false);

		while (waitForFirstTap || waitForSecondTap)
		{
			yield return new WaitForSeconds(1.5f);
			heartParticle.Play();
		}

	}
}
