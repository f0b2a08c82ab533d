/*
 * While its state lasts, this sets the "callForAction" trigger first after firstCallTime and then
 * every repeatTime. A tap on the root's TapGesture plays successCutscene and stops further calls.
 */
using UnityEngine;
using System.Collections;
using CinemaDirector;
using TouchScript.Gestures;

public class JUGJugglerCallForCoopAction : JUGJugglerAnimBase {

	public Cutscene successCutscene;

	public float firstCallTime = 2.5f;
	public float repeatTime = 5;
	public string idleStateName = "Idle";

	TapGesture tapGesture;

	bool callForAction;

	public override void Start ()
	{
		base.Start();
		tapGesture = transform.root.GetComponentInChildren<TapGesture>();
	}

	public override void StartAnim ()
	{
		JUGCinematics.Instance.disallowCutscenes = true;
		callForAction = true;
		StartCoroutine(CallForBallsCoroutine());
	}

	public override void StopAnim ()
	{
		callForAction = false;
		base.StopAnim();
	}

	IEnumerator CallForBallsCoroutine()
	{
		Debug.LogWarning("STARTING CALLING FOR ACTION FROM " + gameObject.name);

		tapGesture.Tapped += HandleTapped;

		yield return new WaitForSeconds(firstCallTime);

		// With 2.5 and 5 seconds, the trigger fires at 2.5, 7.5 and 12.5 seconds and so on; the
		// condition is checked only after each wait, so the tap handler can stay attached up to
		// repeatTime after the state ends.
		while (IsTransitingOrInState() && !IsExitingState())
		{
			if (callForAction)
				cmpAnimator.SetTrigger("callForAction");
			yield return new WaitForSeconds(repeatTime);
		}

		tapGesture.Tapped -= HandleTapped;

		Debug.LogWarning("STOPPED CALLING FOR ACTION FROM " + gameObject.name);
	}

	void HandleTapped (object sender, System.EventArgs e)
	{
		// A tap is ignored once a call has succeeded or while the state is exiting.
		if (callForAction && !IsExitingState())
		{
			callForAction = false;
			successCutscene.Play();
			successCutscene.CutsceneFinished += HandleCutsceneFinished;
		}
	}

	void HandleCutsceneFinished (object sender, CutsceneEventArgs e)
	{
		successCutscene.CutsceneFinished -= HandleCutsceneFinished;
	}
	
}
