/*
 * Fills a category entry's UI in Start: a localized name, a sprite loaded from Resources under
 * "Textures/" plus the category name, and a lock panel; it also subscribes to the entry's
 * selection event.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

[RequireComponent(typeof(CKStoreScreenCategory))]
public class CKStoreScreenCategoryView : MonoBehaviour {

	CKStoreScreenCategory screenCategory;

	public Image itemImage;
	public Text nameText;

	public RectTransform lockPanel;

	void Start () {
		screenCategory = GetComponent<CKStoreScreenCategory>();
		screenCategory.OnCategorySelected += OnCategorySelected;
		
		// Setting UI
		CKStoreCategoryData category = screenCategory.categoryInfo;
		nameText.text = ScriptLocalization.Get(category.name, false);
		itemImage.sprite = Resources.Load<Sprite>("Textures/" + category.name);
		Vector3 pos = nameText.transform.localPosition;
		nameText.transform.localPosition = new Vector3(0, pos.y, pos.z);

		lockPanel.gameObject.SetActive(false);
		// The lock panel shows only for a locked category whose required item balance is 0, which
		// mirrors the check that blocks selection in RequestSelect.
		if (screenCategory.categoryInfo.locked && Soomla.Store.StoreInventory.GetItemBalance(screenCategory.categoryInfo.requires) == 0)
		{
			lockPanel.gameObject.SetActive(true);
		}
	}

	void OnCategorySelected()
	{
	}
}
