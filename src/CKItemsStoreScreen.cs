/*
 * Lists the purchasable items of one store category and handles selecting and buying them. Start
 * creates a tile per child item id, skipping video-paid items when no rewarded ad is available,
 * then selects the first tile a frame later. A purchase either starts a rewarded ad, buys the
 * item, or shows noMoneyAlert when funds are short. While the screen is shown, store events mark
 * tiles as equipped, unequipped or purchased. Rewarded ads report back through the ad manager
 * events, which are subscribed per request and dropped after one result.
 */
using TalroLor.Ads;
using Soomla.Store;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CKItemsStoreScreen : CKStoreScreen {
    [NonSerialized]
    public List<CKStoreScreenItem> items;
    public CKStoreScreenItem itemPrefab;
    /// <summary>
    /// Holds the single selected tile, or null before the first selection.
    /// </summary>
    private CKStoreScreenItem selectedItem;

    public Action<CKStoreScreenItem> OnSelectItem;
    public Action<string> OnRewardSuccess;
    public Action<string> OnRewardFail;
    public Transform noMoneyAlert;
    public string coinsScreenCategory;

    public override void Start() {
        base.Start();
        items = new List<CKStoreScreenItem>();
        noMoneyAlert.gameObject.SetActive(false);

        // Each child id is looked up in the store, and its purchase type decides whether a tile is
        // made.
        foreach (string childName in categoryInfo.children) {
            PurchasableVirtualItem childItem = StoreInfo.GetItemByItemId(childName) as PurchasableVirtualItem;
            // Items paid with a virtual item are split into ones paid by watching a "video" and
            // ones paid with an ordinary balance.
            if(childItem.PurchaseType is PurchaseWithVirtualItem) {
                if((childItem.PurchaseType as PurchaseWithVirtualItem).TargetItemId == "video") {
                    // Availability is checked against the fixed "free_goldpack" reward, whatever
                    // the item is.
                    if (CKAdManager.Instance.CanDisplayAdForReward("free_goldpack")) {
                        CKStoreScreenItem screenItem = Instantiate(itemPrefab) as CKStoreScreenItem;
                        screenItem.storeScreen = this;
                        screenItem.purchasableVirtualItem = childItem;
                        items.Add(screenItem);
                    }
                }
                else {
                    CKStoreScreenItem screenItem = Instantiate(itemPrefab) as CKStoreScreenItem;
                    screenItem.storeScreen = this;
                    screenItem.purchasableVirtualItem = childItem;
                    items.Add(screenItem);
                }
            }
            else {
                CKStoreScreenItem screenItem = Instantiate(itemPrefab) as CKStoreScreenItem;
                screenItem.storeScreen = this;
                screenItem.purchasableVirtualItem = childItem;
                items.Add(screenItem);
            }
        }

        StartCoroutine(SelectFirstItemCoroutine());
    }

    /// <summary>
    /// Choosing the tile that is already selected does nothing. Otherwise the old tile is
    /// deselected first, then the new one is selected and reported. A null item clears the
    /// selection without raising OnSelectItem.
    /// </summary>
    private void SelectItem(CKStoreScreenItem item) {
        if (item != selectedItem) {
            if (selectedItem) {
                selectedItem.Deselect();
            }
            
            selectedItem = item;

            if (selectedItem) {
                selectedItem.Select();

                if (OnSelectItem != null) {
                    OnSelectItem(selectedItem);
                }
            }
        }
    }

    #region Generic events

    /// <summary>
    /// Store events are handled only while the screen is shown. Each Show must be matched by a
    /// Hide, or a second Show adds the handlers twice.
    /// </summary>
    public override void Show() {
        base.Show();

        StoreEvents.OnGoodEquipped += OnGoodEquipped;
        StoreEvents.OnGoodUnEquipped += OnGoodUnequipped;
        StoreEvents.OnItemPurchased += OnItemPurchased;
    }

    public override void Hide() {
        base.Hide();

        StoreEvents.OnGoodEquipped -= OnGoodEquipped;
        StoreEvents.OnGoodUnEquipped -= OnGoodUnequipped;
        StoreEvents.OnItemPurchased -= OnItemPurchased;
    }

    #endregion

    #region Coroutines

    /// <summary>
    /// Waits one frame so item and view Start methods have run. Then it clears every item's
    /// selected state before selecting the first, if the screen lists any.
    /// </summary>
    private IEnumerator SelectFirstItemCoroutine() {
        yield return new WaitForEndOfFrame();
        foreach(CKStoreScreenItem item in items) {
            item.Deselect();
        }
        if (items.Count > 0) {
            SelectItem(items[0]);
        }
    }

    #endregion

    #region Requests

    public void RequestSelectItem(CKStoreScreenItem item) {
        SelectItem(item);
    }

    public void RequestPurchaseItem(CKStoreScreenItem item) {
        PurchaseItem(item);
    }

    public void RequestPurchaseSelectedItem() {
        if (selectedItem != null) {
            PurchaseItem(selectedItem);
        }
    }

    /// <summary>
    /// Closes the funds alert and pushes an items screen for coinsScreenCategory, so players can
    /// buy currency from there.
    /// </summary>
    public void RequestGetMoreCoins() {
        noMoneyAlert.gameObject.SetActive(false);
        CKStoreScreenTypes storeScreenTypes = GetComponentInParent<CKStoreScreenTypes>();
        CKStoreScreen newStoreScreen = Instantiate(storeScreenTypes.itemsScreenPrefab) as CKStoreScreen;
        newStoreScreen.categoryName = coinsScreenCategory;
        screensManager.RequestPushScreen(newStoreScreen);
    }

    #endregion

    /// <summary>
    /// Items paid with market money or other purchase types go straight to BuyItem. Only
    /// virtual-item prices are checked against the player's balance.
    /// </summary>
    private void PurchaseItem(CKStoreScreenItem item) {
        bool canBePurchased = true;

        if (item.purchasableVirtualItem.PurchaseType is PurchaseWithVirtualItem) {
            PurchaseWithVirtualItem purchaseWithVirtualItem = item.purchasableVirtualItem.PurchaseType as PurchaseWithVirtualItem;
            string targetItemId = purchaseWithVirtualItem.TargetItemId;

            // A video price shows a rewarded ad for this item's id, then waits for a success or
            // failure event.
            if(targetItemId == "video") {
                CKAdManager.Instance.DisplayAdForReward(item.purchasableVirtualItem.ItemId);
                CKAdManager.Instance.unlockRewardSuccessEvent += UnlockRewardSuccess;
                CKAdManager.Instance.unlockRewardFailEvent += UnlockRewardFail;
            }
            else {
                // Example: with Amount 100 and a balance of 60, 60 < 100 shows the alert and
                // nothing is bought. With a balance of exactly 100 the purchase goes ahead.
                int neccessaryFunds = purchaseWithVirtualItem.Amount;
                int currentFunds = StoreInventory.GetItemBalance(targetItemId);
                Debug.Log("Neccessary: " + neccessaryFunds + " / Current: " + currentFunds);
                if (currentFunds < neccessaryFunds) {
                    canBePurchased = false;
                }
            }
        }

        if (canBePurchased) {
            StoreInventory.BuyItem(item.purchasableVirtualItem.ItemId);
        }
        else {
            noMoneyAlert.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The reward id is granted once. The alert always shows the FREE_GOLDPACK currency amount.
    /// </summary>
    private void UnlockRewardSuccess(string reward) {
        StoreInventory.GiveItem(reward, 1);
        ShowGetCoinsAlert(CKStoreAssets.FREE_GOLDPACK.CurrencyAmount);
        if (OnRewardSuccess != null) {
            OnRewardSuccess(reward);
        }
        // Both handlers are removed after either result, so each ad request is answered only once.
        CKAdManager.Instance.unlockRewardSuccessEvent -= UnlockRewardSuccess;
        CKAdManager.Instance.unlockRewardFailEvent -= UnlockRewardFail;
    }

    private void UnlockRewardFail(string reward) {
        if(OnRewardFail != null) {
            OnRewardFail(reward);
        }
        CKAdManager.Instance.unlockRewardSuccessEvent -= UnlockRewardSuccess;
        CKAdManager.Instance.unlockRewardFailEvent -= UnlockRewardFail;
    }

    #region StoreEvent handlers

    private void OnGoodEquipped(EquippableVG good) {
        // Tiles are matched by reference to the store item. Goods not listed on this screen are
        // ignored.
        CKStoreScreenItem equippedItem = items.Find(i => i.purchasableVirtualItem == good);
        if (equippedItem != null) {
            equippedItem.Equipped();
        }
    }

    private void OnGoodUnequipped(EquippableVG good) {
        CKStoreScreenItem unequippedItem = items.Find(i => i.purchasableVirtualItem == good);
        if (unequippedItem != null) {
            unequippedItem.Unequipped();
        }
    }

    /// <summary>
    /// The tile is marked purchased only if it belongs to this screen, but the steps after that run
    /// for every purchase.
    /// </summary>
    private void OnItemPurchased(PurchasableVirtualItem good, string payload) {
        Debug.Log("OnItemPurchased " + good);
        CKStoreScreenItem purchasedItem = items.Find(i => i.purchasableVirtualItem == good);
        if(purchasedItem != null) {
            purchasedItem.Purchased();
        }
        // An equippable good is equipped right after purchase, which then raises OnGoodEquipped
        // for its tile.
        if (good is EquippableVG) {
            (good as EquippableVG).Equip();
        }

        // Any real-money purchase turns ads off permanently.
        if(good.PurchaseType is PurchaseWithMarket) {
            CKAdManager.Instance.DisableAdsForever();
        }

        // Currency packs show the alert with the pack's currency amount.
        if(good is VirtualCurrencyPack) {
            ShowGetCoinsAlert((good as VirtualCurrencyPack).CurrencyAmount);
        }
    }

    /// <summary>
    /// Reuses the shared alert held by screensManager.
    /// </summary>
    private void ShowGetCoinsAlert(int coins) {
        CKStoreCoinsAlert alert = screensManager.coinsAlert;
        alert.Coins = coins;
        alert.gameObject.SetActive(true);
        // Moving the alert to the last sibling draws it above the other screen content.
        alert.transform.SetAsLastSibling();
    }

    #endregion
}
