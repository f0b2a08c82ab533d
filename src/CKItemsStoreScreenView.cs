/*
 * Lays out an items screen: it sets the title, the gold count and the grid from the category's
 * layout, parents every item tile under rootPanel, and resets the scroll view. It keeps the gold
 * label current through currency events until destroyed.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

[RequireComponent(typeof(CKItemsStoreScreen))]
public class CKItemsStoreScreenView : MonoBehaviour {
    private CKItemsStoreScreen storeScreen;
    public ScrollRect scrollRect;
    public RectTransform rootPanel;
    public Text screenTitle;
    public Text coinsText;

    /// <summary>
    /// Without an assigned ScrollRect, the first one on this object or its children is used.
    /// </summary>
    private void Awake() {
        if (scrollRect == null) {
            scrollRect = GetComponentInChildren<ScrollRect>();
        }
    }

	/// <summary>
	/// This reads storeScreen.items and categoryInfo, so the screen's Start must already have
	/// filled them.
	/// </summary>
	private void Start () {
        storeScreen = GetComponent<CKItemsStoreScreen>();
        storeScreen.OnSelectItem += OnSelectItem;
        screenTitle.text = ScriptLocalization.Get(storeScreen.categoryInfo.name, false);
        coinsText.text = StoreInventory.GetItemBalance("gold").ToString();
        StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;

        CKStoreCategoryLayout layout = CKStoreCategories.GetLayoutNamed(storeScreen.categoryInfo.layout); 
        Debug.Log("Setting grid layout");
        GridLayoutGroup grid = rootPanel.GetComponent<GridLayoutGroup>();
        grid.cellSize = layout.cellSize;
        grid.spacing = layout.spacing;
        grid.constraintCount = layout.rows;
        grid.childAlignment =
            layout.centerHorizontally && layout.centerVertically ? TextAnchor.MiddleCenter :
            layout.centerHorizontally && !layout.centerVertically ? TextAnchor.UpperCenter :
            !layout.centerHorizontally && layout.centerVertically ? TextAnchor.MiddleLeft :
            TextAnchor.UpperLeft;

        // Tiles are parented in list order, so grid order matches the order of
        // categoryInfo.children.
        for (int index = 0; index < storeScreen.items.Count; index++) {
            CKStoreScreenItem item = storeScreen.items[index];
            AddItemToHierarchy(item, index);
        }

        // Zero scrolls the content to its bottom-left. The rebuild applies the position and layout
        // right away.
        scrollRect.normalizedPosition = Vector2.zero;
        scrollRect.Rebuild(CanvasUpdate.LatePreRender);
	}

    private void OnDestroy() {
        StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
        storeScreen.OnSelectItem -= OnSelectItem;
    }

    /// <summary>
    /// Local scale is reset because SetParent keeps world scale by default.
    /// </summary>
    private void AddItemToHierarchy(CKStoreScreenItem item, int itemIndex) {
        RectTransform rectTransform = item.GetComponent<RectTransform>();
        rectTransform.transform.SetParent(rootPanel.transform);
        rectTransform.localScale = Vector3.one;
    }

    #region StoreScreen events

    private void OnSelectItem(CKStoreScreenItem item) {
    }

    #endregion

    #region Store events

    private void OnCurrencyBalanceChanged(VirtualCurrency currency, int balance, int added) {
        if (currency.ItemId == "gold") {
            coinsText.text = balance.ToString();
        }
    }

    #endregion
}
