/*
 * Runs the main juggling scene. On start it keeps the screen awake and blocks cutscenes, then
 * after one second activates the equipped juggler and plays its intro cutscene; a banner is
 * requested after ten seconds. ChangeJuggler steps forward to the next owned juggler, records it
 * as equipped in the store inventory and plays the change cutscene, and the change button stays
 * hidden until that cutscene ends. Loading another scene hides the banner first, and Escape opens
 * the quit alert.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;
using TalroLor.Ads;

public class JUGGameManager : MonoBehaviour {

	public Animator changeJugglerButton;

	public JUGJuggler[] jugglers;

	public GameObject buyJugglerAlert;

	public JUGCinematics cinematics;

	public Transform quitGameAlert;
	
	/// <summary>
	/// Index into jugglers of the active juggler; StartWithJuggler sets it and the change coroutine
	/// moves it.
	/// </summary>
	private int currentJugglerIndex;
	
	void Start() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// The block is lifted only when StartWithJuggler runs one second later.
		JUGCinematics.Instance.disallowCutscenes = true;
		Invoke("StartWithJuggler", 1f);
		Invoke("ShowBanner", 10f);
	}
	
	void OnDestroy() {
	}
	
	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			quitGameAlert.gameObject.SetActive(true);
		}
	}
	
	public void LoadMinigame() {
		CKAdManager.Instance.HideBanner();
		Application.LoadLevel("Minigame");
	}
	
	public void LoadStore() {
		CKAdManager.Instance.HideBanner();
		Application.LoadLevel("Store");
	}
	
	public void ExitGame() {
		Application.Quit();
	}
	
	public void StartWithJuggler() {
		JUGCinematics.Instance.disallowCutscenes = false;
		var foundOne = false;
		// Every juggler is visited: non-equipped ones are deactivated, and if several are equipped
		// each one is activated and gets the start cutscene, leaving the index on the last of
		// them.
		for (int i = 0; i < jugglers.Length; i++) {
			var juggler = jugglers[i];
			
			if (juggler.IsEquipped()) {
				foundOne = true;
				currentJugglerIndex = i;
				juggler.gameObject.SetActive(true);
				cinematics.PlayStartGameWithJugglerAtIndexCutscene(currentJugglerIndex);
			} else {
				juggler.gameObject.SetActive(false);
			}
		}
		
		// With nothing equipped the first juggler is used, so jugglers must not be empty.
		if (!foundOne) {
			Debug.LogError("No juggler equipped");
			var juggler = jugglers[0];
			currentJugglerIndex = 0;
			juggler.gameObject.SetActive(true);
			cinematics.PlayStartGameWithJugglerAtIndexCutscene(currentJugglerIndex);
		}
	}
	
	public void ChangeJuggler() {
		Debug.Log("Changing juggler");

		// Example with three jugglers and current index 2: the first candidate is (2+1)%3 = 0, and
		// if that one isn't owned the next tried is 1.
		var newJugglerIndex = (currentJugglerIndex + 1) % jugglers.Length;
		var jugglerToEnable = jugglers[newJugglerIndex];
		if (jugglerToEnable.IsAvailableForUse()) {
			ChangeToJugglerAtIndex(newJugglerIndex);
		} else {
			newJugglerIndex = (newJugglerIndex + 1) % jugglers.Length;
			jugglerToEnable = jugglers[newJugglerIndex];
			// With two jugglers, stepping twice lands back on the current one; this check turns
			// that case into the buy alert.
			if (newJugglerIndex != currentJugglerIndex && jugglerToEnable.IsAvailableForUse()) {
				ChangeToJugglerAtIndex(newJugglerIndex);
			} else {
				buyJugglerAlert.SetActive(true);
			}
		}
	}
    
    private void ChangeToJugglerAtIndex(int newJugglerIndex) {
		StartCoroutine(ChangeToJugglerAtIndexCoroutine(newJugglerIndex));
	}
	
	private IEnumerator ChangeToJugglerAtIndexCoroutine(int newJugglerIndex) {
		// The outgoing juggler is prepared before the index moves on.
		var currentJuggler = jugglers[currentJugglerIndex];
		currentJuggler.PrepareForGoingOut();
		
		currentJugglerIndex = newJugglerIndex;
		var nextJuggler = jugglers[newJugglerIndex];
		StoreInventory.EquipVirtualGood(nextJuggler.unlockStoreItemId);
		
		changeJugglerButton.SetBool("hidden", true);
		
		cinematics.PlayChangeToJugglerAtIndexCutscene(newJugglerIndex);
		
		// The button stays hidden for at least three seconds, then until the cinematics report no
		// cutscene playing.
		yield return new WaitForSeconds(3f);

		while(cinematics.PlayingCutscene) {
			yield return 0;
		}
		changeJugglerButton.SetBool("hidden", false);
	}
	
	public void ShowBanner() {
		Debug.Log("CK: Showing banner");
		CKAdManager.Instance.DisplayBanner(BannerPosition.BottomCenter, BannerType.Phone);
	}
	
}
