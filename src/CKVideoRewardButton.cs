/*
 * Keeps a reward button hidden and disabled until a rewarded video for "free_goldpack" can be
 * shown. On success, the coins alert appears and one "free_goldpack" is given through the store
 * inventory.
 */
using UnityEngine;
using TalroLor.Ads;
using UnityEngine.UI;
using Soomla.Store;

public class CKVideoRewardButton : MonoBehaviour {

	Animator cmpAnimator;
	Button cmpButton;

	public GameObject getCoinsAlert;

	void Start () {
		cmpAnimator = GetComponent<Animator>();
		cmpButton = GetComponent<Button>();

		cmpAnimator.SetBool("hidden", true);
		cmpButton.interactable = false;

		// InvokeRepeating calls by method name, first after 10 seconds and then every 10, so
		// renaming CheckVideoAvailable stops the poll without a compile error.
		InvokeRepeating("CheckVideoAvailable", 10f, 10f);
	}

	void CheckVideoAvailable()
	{
		// Each check sets the animator's hidden flag and the button's interactability from the
		// current answer, so the button hides again when no ad is ready.
		if (CKAdManager.Instance.CanDisplayAdForReward("free_goldpack"))
		{
			Debug.Log ("Video available");
			cmpAnimator.SetBool("hidden", false);
			cmpButton.interactable = true;
		}
		else
		{
			Debug.Log ("Video not available");
			cmpAnimator.SetBool("hidden", true);
			cmpButton.interactable = false;
		}
	}

	public void ShowVideoAd()
	{
		// The handlers are added once for each request and removed by whichever result arrives, so
		// each video pays out once, however often the button was tapped before it.
		CKAdManager.Instance.unlockRewardSuccessEvent -= HandleunlockRewardSuccessEvent;
		CKAdManager.Instance.unlockRewardFailEvent -= HandleunlockRewardFailEvent;
		CKAdManager.Instance.unlockRewardSuccessEvent += HandleunlockRewardSuccessEvent;
		CKAdManager.Instance.unlockRewardFailEvent += HandleunlockRewardFailEvent;
		CKAdManager.Instance.DisplayAdForReward("free_goldpack");
	}

	void HandleunlockRewardFailEvent(string obj)
	{
		// On failure both handlers are removed and nothing is given; a new tap adds them again.
		CKAdManager.Instance.unlockRewardSuccessEvent -= HandleunlockRewardSuccessEvent;
		CKAdManager.Instance.unlockRewardFailEvent -= HandleunlockRewardFailEvent;
	}

	void HandleunlockRewardSuccessEvent(string obj)
	{
		getCoinsAlert.SetActive(true);
		StoreInventory.GiveItem("free_goldpack", 1);

		CKAdManager.Instance.unlockRewardSuccessEvent -= HandleunlockRewardSuccessEvent;
		CKAdManager.Instance.unlockRewardFailEvent -= HandleunlockRewardFailEvent;
	}
}
