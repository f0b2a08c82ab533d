/*
 * Holds the two screen prefabs, one for categories and one for items.
 */
using UnityEngine;

public class CKStoreScreenTypes : MonoBehaviour {

	public CKStoreScreen categoriesScreenPrefab;
	public CKStoreScreen itemsScreenPrefab;
}
