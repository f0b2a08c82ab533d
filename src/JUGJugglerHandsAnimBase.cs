/*
 * Base for juggling animations that drive each hand with its own coroutine. The animator bools
 * "rightHandFree" and "leftHandFree" act as per-hand locks shared by all animations on the same
 * Animator. StartAnim waits for the first hand's lock, starts that hand, then waits for the other.
 * Each wrapper takes the lock, runs the subclass coroutine to its end with the hand controller
 * started, then frees it.
 */
using UnityEngine;
using System.Collections;

public abstract class JUGJugglerHandsAnimBase : JUGJugglerAnimBase {

	public string jugglingTag = "Juggling";

	public JUGJugglerHandControllerBase rightHandController;
	public JUGJugglerHandControllerBase leftHandController;
	protected JUGJugglerBallsManager ballsManager;

	public bool startsWithRight = true;

	public override void Awake ()
	{
		base.Awake();
		ballsManager = transform.root.GetComponentInChildren<JUGJugglerBallsManager>();	
	}

	public override void StartAnim ()
	{
		StartCoroutine(StartAnimCoroutine());
	}

	IEnumerator StartAnimCoroutine()
	{
		// startsWithRight only orders the waits: when it is true, the left hand starts only after
		// the right one has been started, even if the left was free first.
		if (startsWithRight)
		{
			while (!cmpAnimator.GetBool("rightHandFree"))
			{
				yield return new WaitForFixedUpdate();
			}
		
			// A null controller skips that hand, but its free flag is still waited for.
			if (rightHandController != null)
				StartCoroutine(StartRightHandCoroutine());
		
			while (!cmpAnimator.GetBool("leftHandFree"))
			{
				yield return new WaitForFixedUpdate();
			}
			
			if (leftHandController != null)
				StartCoroutine(StartLeftHandCoroutine());
		}
		else
		{		
			while (!cmpAnimator.GetBool("leftHandFree"))
			{
				yield return new WaitForFixedUpdate();
			}
			
			if (leftHandController != null)
				StartCoroutine(StartLeftHandCoroutine());
			
			while (!cmpAnimator.GetBool("rightHandFree"))
			{
				yield return new WaitForFixedUpdate();
			}
			
			if (rightHandController != null)
				StartCoroutine(StartRightHandCoroutine());
		}
	}

	IEnumerator StartRightHandCoroutine ()
	{
		// This returns at once, so StartAnimCoroutine goes on to the other hand without waiting
		// for this one to finish.
		StartCoroutine(RightHandCoroutineWrapper());
		yield break;
	}

	IEnumerator StartLeftHandCoroutine ()
	{
		StartCoroutine(LeftHandCoroutineWrapper());
		yield break;
	}

	protected abstract IEnumerator RightHandCoroutine();

	protected abstract IEnumerator LeftHandCoroutine();

	IEnumerator RightHandCoroutineWrapper ()
	{
		Debug.Log("START RIGHT " + mecanimState + " AT " + Time.fixedTime);

		cmpAnimator.SetBool("rightHandFree", false);
		rightHandController.StartHandAnim(this);

		yield return StartCoroutine(RightHandCoroutine());
		
		rightHandController.StopHandAnim();

		cmpAnimator.SetBool("rightHandFree", true);
		Debug.Log("STOP RIGHT " + mecanimState);

	}

	IEnumerator LeftHandCoroutineWrapper() 
	{
		Debug.Log("START LEFT " + mecanimState + " AT " + Time.fixedTime);

		cmpAnimator.SetBool("leftHandFree", false);
		leftHandController.StartHandAnim(this);

		yield return StartCoroutine(LeftHandCoroutine());

		leftHandController.StopHandAnim();

		cmpAnimator.SetBool("leftHandFree", true);
		Debug.Log("STOP LEFT " + mecanimState);
	}

	/// <summary>
	/// These start the body IK blend on this component and return without waiting for it.
	/// </summary>
	public void MoveRightHandByAnimator(float blendTime) 
	{
		StartCoroutine(bodyIKController.MoveRightHandByAnimatorCoroutine(blendTime));
	}
	public void MoveLeftHandByAnimator(float blendTime) 
	{
		StartCoroutine(bodyIKController.MoveLeftHandByAnimatorCoroutine(blendTime));
	}
	public void MoveRightHandByIK(float blendTime) 
	{
		StartCoroutine(bodyIKController.MoveRightHandByIKCoroutine(blendTime));
	}
	public void MoveLeftHandByIK(float blendTime) 
	{
		StartCoroutine(bodyIKController.MoveLeftHandByIKCoroutine(blendTime));
	}
}
