/*
 * A screen that, in Start, looks up its store category by categoryName unless categoryInfo was
 * already assigned, and only then raises OnCategoryInfoAvailable.
 */
using UnityEngine;

public class CKStoreScreen : CKScreen {

	public string categoryName;

	[HideInInspector]
	public CKStoreCategoryData categoryInfo;

	public System.Action OnCategoryInfoAvailable;

	public override void Start ()
	{
		base.Start();
		if (categoryInfo == null)
		{
			categoryInfo = CKStoreCategories.GetCategoryNamed(categoryName);

			if (OnCategoryInfoAvailable != null)
				OnCategoryInfoAvailable();
		}
	}

}
