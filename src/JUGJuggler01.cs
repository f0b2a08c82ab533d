/*
 * Juggler variant that hides its ball launcher when swapped out and turns its head toward
 * lookAtGirl while the animator's "lookAtGirl" flag is on. When the flag turns on, the head target
 * position is saved and an IK head move runs over one second. When it turns off, the head goes
 * back to the animator, and the saved target is restored one second later.
 */
using UnityEngine;

[RequireComponent (typeof (Animator))]
public class JUGJuggler01 : JUGJuggler {

	public JUGCameraBallLauncher ballLauncher;
	
	public ParticleSystem rightHandParticles;
	public ParticleSystem leftHandParticles;
	
	public Transform lookAtGirl;
	public Transform headTarget;
	private bool lookingAtGirl = false;
	private Vector3 previousHeadTargetPosition;
	
	protected override void Start () {
		base.Start();
	}
	
	public override void PrepareForGoingOut() {
		ballLauncher.Hide(true);
	}
	
	protected override void Update () {
		base.Update();
		
		if (cmpAnimator.GetBool("lookAtGirl") && !lookingAtGirl) {
			lookingAtGirl = true;
			previousHeadTargetPosition = headTarget.position;
			StartCoroutine(GetComponentInChildren<JUGBodyIKController>().MoveHeadByIKCoroutine(1f));
		} else if (!cmpAnimator.GetBool("lookAtGirl") && lookingAtGirl) {
			lookingAtGirl = false;
			StartCoroutine(GetComponentInChildren<JUGBodyIKController>().MoveHeadByAnimatorCoroutine(1f));
			Invoke("ResetHeadTarget", 1f);
		}
		
		
		if (lookingAtGirl) {
			// Each frame the head target covers a tenth of the remaining distance.
			headTarget.position = Vector3.Lerp(headTarget.position, lookAtGirl.position, 0.1f);
		}
	}
	
	private void ResetHeadTarget() {
		headTarget.position = previousHeadTargetPosition;
	}
	
}
