/*
 * Shows or hides this object's renderer depending on whether the store item itemId is equipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;

public class CKEnableFromStore : MonoBehaviour {

	public string itemId;

	void Start()
	{
		StartCoroutine(EnableIfEquippedCoroutine());
	}

	private IEnumerator EnableIfEquippedCoroutine()
	{
		// Until this 0.2 second delay ends, the renderer keeps whatever state the scene gave it.
		yield return new WaitForSeconds(0.2f);
		if(StoreInventory.IsVirtualGoodEquipped(itemId))
			renderer.enabled = true;
		else
			renderer.enabled = false;
	}
}
