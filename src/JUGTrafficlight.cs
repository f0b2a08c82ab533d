/*
 * Shows the traffic light and its arrow once the last trick has been played and starts the traffic
 * light cutscene on its own. Update arms the request when LastTrickPlayed turns true; while armed,
 * it shows both only when a cutscene can play and plays the cutscene after 5 s of continuous
 * visibility, unless juggler index 2 is active.
 */
using UnityEngine;
using System.Collections;

public class JUGTrafficlight : MonoBehaviour {
	
	public Animator trafficlightArrow;
	
	public JUGCinematics cinematics;
	
	private Animator cmpAnimator;
	
	private bool startingCutscene;
	
	private bool requestTrafficlight;
	
	private float timer;
	
	void Start () {
		cmpAnimator = GetComponent<Animator>();
	}
	
	public void RequestTrafficlight() {
	}
	
	void Update () {
		if(requestTrafficlight) {
			// If LastTrickPlayed turns false, the request is disarmed and both are hidden.
			if(!JUGCinematics.Instance.LastTrickPlayed) {
				requestTrafficlight = false;
				cmpAnimator.SetBool("hidden", true);
				trafficlightArrow.SetBool("hidden", true);
				return;
			}
			if(!JUGCinematics.Instance.CanPlayCutscene()) {
				cmpAnimator.SetBool("hidden", true);
				trafficlightArrow.SetBool("hidden", true);
				// Resetting the timer means the 5 s must pass without interruption.
				timer = 0;
				return;
			}
			if(JUGCinematics.Instance.CanPlayCutscene()) {
				cmpAnimator.SetBool("hidden", false);
				trafficlightArrow.SetBool("hidden", false);
				timer += Time.deltaTime;
				if(timer >= 5f && JUGCinematics.Instance.activeJugglerIndex != 2) {
					timer = 0;
					JUGCinematics.Instance.PlayTrafficLightCutscene();
				}
			}
		}
		else {
			if(JUGCinematics.Instance.LastTrickPlayed) {
				requestTrafficlight = true;
			}
		}
	}
	
	public void StartTrafficlightCutscene() {
		StartCoroutine(TrafficlightCutsceneCoroutine());
	}
	
	private IEnumerator TrafficlightCutsceneCoroutine() {
		// startingCutscene makes repeated starts during the 0.25 s wait do nothing.
		if(!startingCutscene) {
			startingCutscene = true;
			// Update arms the request again on the next frame if LastTrickPlayed is still true.
			requestTrafficlight = false;
			trafficlightArrow.SetBool("hidden", true);
			yield return new WaitForSeconds(0.25f);
			cmpAnimator.SetBool("hidden", true);
			cinematics.PlayTrafficLightCutscene();
			startingCutscene = false;
		}
	}
}
