/*
 * Builds the tiles for one store category and turns a tile selection into a deeper store screen.
 * Start creates one tile per child name in the inherited categoryInfo and reports each one through
 * OnAddCategory, so views can place it. A selection arrives through RequestSelectCategory, which
 * marks the tile, notifies OnSelectCategory and pushes a new screen through screensManager.
 */
using Soomla.Store;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CKCategoriesStoreScreen : CKStoreScreen {
    [NonSerialized]
    public List<CKStoreScreenCategory> categories;
    public CKStoreScreenCategory categoryPrefab;

    public Action OnCategoriesAvailable;
    public Action<CKStoreScreenCategory> OnAddCategory;
    public Action<CKStoreScreenCategory> OnSelectCategory;

    public override void Start() {
        base.Start();
        categories = new List<CKStoreScreenCategory>();
        // Tiles keep the order of categoryInfo.children. Start must run after base.Start, because
        // categoryInfo is read here.
        foreach (string childName in categoryInfo.children) {
            Debug.Log("New category " + childName);
            CKStoreCategoryData childCategory = CKStoreCategories.GetCategoryNamed(childName);
            CKStoreScreenCategory screenCategory = Instantiate(categoryPrefab) as CKStoreScreenCategory;
            screenCategory.storeScreen = this;
            screenCategory.categoryInfo = childCategory;
            categories.Add(screenCategory);
            // Only listeners subscribed before Start runs see each tile. A listener added later
            // misses the tiles already made.
            if (OnAddCategory != null) {
                OnAddCategory(screenCategory);
            }
        }
    }

    private void SelectCategory(CKStoreScreenCategory subcategory) {
        subcategory.Select();

        if (OnSelectCategory != null) {
            OnSelectCategory(subcategory);
        }

        Debug.LogWarning("Selected category " + subcategory.categoryInfo.name);
        CKStoreCategoryData navigatedCategory = subcategory.categoryInfo;
        // The prefab holder is looked up on this object or its ancestors, so the screen must sit
        // under a CKStoreScreenTypes.
        CKStoreScreenTypes storeScreenTypes = GetComponentInParent<CKStoreScreenTypes>();
        CKStoreScreen newStoreScreen;
        // A category with subcategories opens another categories screen, which repeats this
        // process one level down. Any other category opens an items screen.
        if (navigatedCategory.subcategories) {
            newStoreScreen = Instantiate(storeScreenTypes.categoriesScreenPrefab) as CKStoreScreen;
        }
        else {
            newStoreScreen = Instantiate(storeScreenTypes.itemsScreenPrefab) as CKStoreScreen;
        }

        // The new screen receives only the category name before it is pushed.
        newStoreScreen.categoryName = navigatedCategory.name;
        screensManager.RequestPushScreen(newStoreScreen);
    }

    #region Requests

    public void RequestSelectCategory(CKStoreScreenCategory category) {
        SelectCategory(category);
    }

    #endregion
}
