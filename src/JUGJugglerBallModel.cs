/*
 * Gives a ball its look. After a short wait for the store inventory, each equipped item id has the
 * prefab at the same index instantiated as a child, at zero local offset and rotation. The last
 * one is kept in ballModel and ballModelPrefab. Nothing is loaded if the object already has
 * children.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;

public class JUGJugglerBallModel : MonoBehaviour {
	
	public string[] itemIds;
	public Transform[] itemPrefabs;
	
	[HideInInspector]
	public Transform ballModelPrefab;
	
	public Transform ballModel;
	
	void Start() {
		if (transform.childCount == 0) {
			StartCoroutine(LoadBallsCoroutine());
		} 
	}
	
	private IEnumerator LoadBallsCoroutine() {
		
		// Wait to StoreInventory to load
		yield return new WaitForSeconds(0.25f);
		// itemIds and itemPrefabs pair by index, so itemPrefabs needs at least as many entries.
		for(int i = 0; i < itemIds.Length; i++) {
			
			var itemId = itemIds[i];

			if (StoreInventory.IsVirtualGoodEquipped(itemId)) {
				ballModelPrefab = itemPrefabs[i];
			    ballModel = Instantiate(ballModelPrefab) as Transform;
			    ballModel.SetParent(transform);
			    ballModel.localPosition = Vector3.zero;
			    ballModel.localRotation = Quaternion.identity;
			}
		}
	}
	
}
