/*
 * Adds particle effects to a ball. One second after start, each item id equipped in the store
 * inventory has the prefab at the same index instantiated as a child at zero local offset and
 * rotation. Unlike the model loader, it runs even when children already exist.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;

public class JUGJugglerBallParticle : MonoBehaviour {
	
	public string[] itemIds;
	public Transform[] itemPrefabs;
	
	[HideInInspector]
	public Transform ballParticlePrefab;
	
	void Start() {
		StartCoroutine(LoadBallParticlesCoroutine());
	}
	
	private IEnumerator LoadBallParticlesCoroutine() {
		
		// Wait to StoreInventory to load
		yield return new WaitForSeconds(1f);
		// itemIds and itemPrefabs pair by index.
		for(int i = 0; i < itemIds.Length; i++) {
			
			var itemId = itemIds[i];

			if (StoreInventory.IsVirtualGoodEquipped(itemId)) {
				ballParticlePrefab = itemPrefabs[i];
			
			    Transform ballParticle = Instantiate(ballParticlePrefab) as Transform;
				ballParticle.SetParent(transform);
				ballParticle.localPosition = Vector3.zero;
				ballParticle.localRotation = Quaternion.identity;
			}
		}
	}
	
}
