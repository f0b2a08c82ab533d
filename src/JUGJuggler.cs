/*
 * Base behaviour for a juggler character. Each frame the NavMeshAgent speed follows the animator's
 * "run" flag, and dazed particles play while layer 0 is in the "Dazed" state. Ownership and the
 * equipped state are read from the store inventory under unlockStoreItemId. A trick request
 * triggers the next music clip, waits until the current animation allows a change, then asks the
 * cinematics for the next trick cutscene.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;

[RequireComponent(typeof (Animator))]
public class JUGJuggler : MonoBehaviour {

	[HideInInspector]
	public JUGJugglerMusicManager cmpMusicManager;
	
	public string unlockStoreItemId;

	protected Animator cmpAnimator;
	protected JUGCinematics cmpCinematics;
	protected JUGJugglerAnimBase currentJugglerAnim;
	protected WaitForFixedUpdate fixedWait;
	
	protected NavMeshAgent cmpNavMeshAgent;
	
	public ParticleSystem dazedParticles;
	
	public float walkSpeed = 1.5f;
	public float runSpeed = 3f;
	
	protected virtual void Start () {
		fixedWait = new WaitForFixedUpdate();
		
		cmpAnimator = GetComponent<Animator>();
		// Needs a scene object named "Cinematics" that carries a JUGCinematics component.
		cmpCinematics = GameObject.Find("Cinematics").GetComponent<JUGCinematics>();
		cmpMusicManager = GetComponentInChildren<JUGJugglerMusicManager>();
		
		cmpNavMeshAgent = GetComponent<NavMeshAgent>();
	}
	
	protected virtual void Update () {
		if (cmpAnimator.GetBool("run")) {
			cmpNavMeshAgent.speed = runSpeed;
		} else {
			cmpNavMeshAgent.speed = walkSpeed;
		}
		if (cmpAnimator.GetCurrentAnimatorStateInfo(0).IsName("Dazed")) {
			if (dazedParticles != null && !dazedParticles.isPlaying) {
				dazedParticles.Play();
			}
		} else if (dazedParticles != null && dazedParticles.isPlaying) {
			dazedParticles.Stop();
		}
	}
	
	public void SetCurrentJugglerAnim(JUGJugglerAnimBase anim) {
		currentJugglerAnim = anim;
	}
	
	public void RequestPerformNextTrick() {
		StartCoroutine(RequestPerformNextTrickCoroutine());
	}
	
	private IEnumerator RequestPerformNextTrickCoroutine() {
		cmpMusicManager.RequestTriggerNextClip();
		
		// With no current animation set the loop ends at once; otherwise it is checked once per
		// physics step.
		while (currentJugglerAnim != null && !currentJugglerAnim.CanChangeAnimation) {
			yield return fixedWait;
		}
		
		cmpCinematics.PlayNextTrickCutscene();
	}
	
	public void ResetCinematics() {
	}
	
	public bool IsAvailableForUse() {
		// Owned means a store balance above zero.
		return StoreInventory.GetItemBalance(unlockStoreItemId) > 0;
	}
	
	public bool IsEquipped() {
		return StoreInventory.IsVirtualGoodEquipped(unlockStoreItemId);
	}
	
	public virtual void PrepareForGoingOut() {
	
	}
	
}
