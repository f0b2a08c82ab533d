/*
 * After a 0.2 second delay, sets the renderer's material to defaultMaterial, then replaces it with
 * the material of each equipped item listed in materials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;

public class CKMaterialFromStore : MonoBehaviour {

	public Material defaultMaterial;
	public MaterialItemIDPair[] materials;

	void Start()
	{
		StartCoroutine(LoadMaterialsCoroutine());
	}

	private IEnumerator LoadMaterialsCoroutine()
	{
		yield return new WaitForSeconds(0.2f);
		renderer.material = defaultMaterial;
		// Every equipped entry overwrites the one before, so the last equipped entry in the array
		// wins; with none equipped, defaultMaterial stays.
		foreach(MaterialItemIDPair materialItem in materials)
		{
			if(StoreInventory.IsVirtualGoodEquipped(materialItem.itemId))
				renderer.material = materialItem.material;
		}
	}

	
	[System.Serializable]
	public struct MaterialItemIDPair
	{
		public Material material;
		public string itemId;
	}
}
