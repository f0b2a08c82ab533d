/*
 * Gives a club its look. After a short wait for the store inventory, each equipped item id has the
 * prefab at the same index instantiated under clubPosition at zero local offset and rotation. The
 * last one is kept in clubModel. Nothing is loaded if clubPosition already has children.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;

public class JUGJugglerClubModel : MonoBehaviour {
	
	public string[] itemIds;
	public Transform[] itemPrefabs;
	
	[HideInInspector]
	public Transform clubModelPrefab;
	
	public Transform clubModel;
	public Transform clubPosition;
	
	void Start() {
		if (clubPosition.childCount == 0) {
			StartCoroutine(LoadClubsCoroutine());
		}
	}
	
	private IEnumerator LoadClubsCoroutine() {
		
		// Wait to StoreInventory to load
		yield return new WaitForSeconds(0.25f);
		// itemIds and itemPrefabs pair by index, so itemPrefabs needs at least as many entries.
		for(int i = 0; i < itemIds.Length; i++) {
			
			var itemId = itemIds[i];

			if (StoreInventory.IsVirtualGoodEquipped(itemId)) {
				clubModelPrefab = itemPrefabs[i];
			    clubModel = Instantiate(clubModelPrefab) as Transform;
			    clubModel.SetParent(clubPosition);
			    clubModel.localPosition = Vector3.zero;
			    clubModel.localRotation = Quaternion.identity;
			}
		}
	}
	
}
