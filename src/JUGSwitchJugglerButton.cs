/*
 * Each frame it shows and enables the button while the cinematics singleton says a cutscene can
 * play, and hides and disables it otherwise.
 */
using UnityEngine;

public class JUGSwitchJugglerButton : MonoBehaviour {
	
	private Animator cmpAnimator;
	
	private UnityEngine.UI.Button cmpButton;
	
	void Start () {
		cmpAnimator = GetComponent<Animator>();
		cmpButton = GetComponent<UnityEngine.UI.Button>();
	}
	
	void Update () {
		if(JUGCinematics.Instance.CanPlayCutscene()) {
			cmpAnimator.SetBool("hidden", false);
			cmpButton.interactable = true;
		}
		else {
			cmpAnimator.SetBool("hidden", true);
			cmpButton.interactable = false;
		}
	}
}
