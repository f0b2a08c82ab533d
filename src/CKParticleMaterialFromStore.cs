/*
 * After a 0.2 second delay, sets the particle system's renderer material to defaultMaterial, then
 * to the material of each equipped item in materials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;

public class CKParticleMaterialFromStore : MonoBehaviour {

	public Material defaultMaterial;
	public MaterialItemIDPair[] materials;

	ParticleSystem cmpParticleSystem;

	void Start()
	{
		// The component is cached before the coroutine resumes, so it is ready when the delay
		// ends.
		cmpParticleSystem = GetComponent<ParticleSystem>();
		StartCoroutine(LoadMaterialsCoroutine());
	}

	private IEnumerator LoadMaterialsCoroutine()
	{
		yield return new WaitForSeconds(0.2f);
		cmpParticleSystem.renderer.material = defaultMaterial;
		// Later equipped entries override earlier ones.
		foreach(MaterialItemIDPair materialItem in materials)
		{
			if(StoreInventory.IsVirtualGoodEquipped(materialItem.itemId))
				cmpParticleSystem.renderer.material = materialItem.material;
		}
	}

	
	[System.Serializable]
	public struct MaterialItemIDPair
	{
		public Material material;
		public string itemId;
	}
}
