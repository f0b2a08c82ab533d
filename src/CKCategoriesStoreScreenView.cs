/*
 * Shows a categories screen: it sets the coin count, the localized title and the grid layout once
 * the screen's category info exists, and parents each new category tile under rootPanel. It
 * subscribes in Awake so that it is listening before the screen's Start creates tiles. The gold
 * label keeps up with balance changes until the view is destroyed.
 */
using I2.Loc;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CKCategoriesStoreScreen))]
public class CKCategoriesStoreScreenView : MonoBehaviour {
    private CKCategoriesStoreScreen storeScreen;
    public RectTransform rootPanel;
    public Text screenTitle;
    public Text coinsText;

    private void Awake() {
        storeScreen = GetComponent<CKCategoriesStoreScreen>();
        storeScreen.OnCategoryInfoAvailable += OnCategoryInfoAvailable;
        storeScreen.OnSelectCategory += OnSelectCategory;
        storeScreen.OnAddCategory += OnAddCategory;
    }

    /// <summary>
    /// Removing the currency handler is harmless even if OnCategoryInfoAvailable never subscribed
    /// it.
    /// </summary>
    private void OnDestroy() {
        StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
        storeScreen.OnSelectCategory -= OnSelectCategory;
        storeScreen.OnAddCategory -= OnAddCategory;
    }

    private void AddToHierarchy(CKStoreScreenCategory category) {
        // SetParent keeps the world transform by default, which can change local scale, so the
        // scale is reset to one.
        category.transform.SetParent(rootPanel);
        category.transform.localScale = Vector3.one;
    }

    #region Events

    /// <summary>
    /// The currency subscription starts here rather than in Awake, so the label is only live after
    /// category info is available.
    /// </summary>
    private void OnCategoryInfoAvailable() {
        coinsText.text = StoreInventory.GetItemBalance("gold").ToString();
        StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;

        screenTitle.text = ScriptLocalization.Get(storeScreen.categoryInfo.name, false);

        CKStoreCategoryLayout layout = CKStoreCategories.GetLayoutNamed(storeScreen.categoryInfo.layout);
        Debug.Log("Setting grid layout");
        GridLayoutGroup grid = rootPanel.GetComponent<GridLayoutGroup>();
        grid.cellSize = layout.cellSize;
        grid.spacing = layout.spacing;
        grid.constraintCount = layout.rows;
        // Both flags give MiddleCenter, horizontal only gives UpperCenter, vertical only gives
        // MiddleLeft, and neither gives UpperLeft.
        grid.childAlignment =
            layout.centerHorizontally && layout.centerVertically ? TextAnchor.MiddleCenter :
            layout.centerHorizontally && !layout.centerVertically ? TextAnchor.UpperCenter :
            !layout.centerHorizontally && layout.centerVertically ? TextAnchor.MiddleLeft :
            TextAnchor.UpperLeft;
    }

    private void OnAddCategory(CKStoreScreenCategory category) {
        AddToHierarchy(category);
    }

    private void OnSelectCategory(CKStoreScreenCategory category) {
    }

    /// <summary>
    /// Only the "gold" currency changes this label. Other currencies are ignored.
    /// </summary>
    private void OnCurrencyBalanceChanged(VirtualCurrency currency, int balance, int added) {
        if (currency.ItemId == "gold") {
            coinsText.text = balance.ToString();
        }
    }

    #endregion
}
