/*
 * One category entry: a select request passes on to its categories screen only when the category
 * is unlocked or the player holds at least one of its required item.
 */
using UnityEngine;


public class CKStoreScreenCategory : MonoBehaviour {

	[HideInInspector]
	public CKCategoriesStoreScreen storeScreen;

	public CKStoreCategoryData categoryInfo;

	public System.Action OnCategorySelected;

	void Start () {

	}

	public void RequestSelect()
	{
		if (!categoryInfo.locked || Soomla.Store.StoreInventory.GetItemBalance(categoryInfo.requires)>0)
			storeScreen.RequestSelectCategory(this);
	}

	public void Select()
	{
		OnCategorySelected();
	}
}
