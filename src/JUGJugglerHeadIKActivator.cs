/*
 * Each physics step it reads the parent Animator's headIK bool and, only when that value changes,
 * starts a 0.25 s head blend to IK control or back to the animator.
 */
using UnityEngine;

public class JUGJugglerHeadIKActivator : MonoBehaviour {
	
	private Animator cmpAnimator;
	
	private bool headIK;
	
	private JUGBodyIKController cmpIKController;
	
	void Start () {
		cmpAnimator = GetComponentInParent<Animator>();
		cmpIKController = GetComponentInChildren<JUGBodyIKController>();
	}
	
	void FixedUpdate () {
		if(cmpAnimator.GetBool("headIK")) {
			if(!headIK) {
				headIK = true;
				StartCoroutine(cmpIKController.MoveHeadByIKCoroutine(0.25f));
			}
		}
		else {
			if(headIK) {
				headIK = false;
				StartCoroutine(cmpIKController.MoveHeadByAnimatorCoroutine(0.25f));
			}
		}
	}
}
