// Stand-in for the Soomla store (replacement: catalogue, balances and equips kept for the process; billing is a plain stand-in).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized;
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static Action<EquippableVG> OnGoodEquipped;
        public static Action<EquippableVG> OnGoodUnEquipped;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
    }

    public static class StoreInfo
    {
        internal static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();
        internal static readonly Dictionary<string, VirtualCategory> categoryOf = new Dictionary<string, VirtualCategory>();

        /// <summary>
        /// An unknown or null id logs an error and returns null here, where Soomla throws
        /// VirtualItemNotFoundException.
        /// </summary>
        public static VirtualItem GetItemByItemId(string itemId)
        {
            VirtualItem item;
            if (itemId != null && items.TryGetValue(itemId, out item))
                return item;
            Debug.LogError("Soomla: no item " + itemId);
            return null;
        }
    }

    public static class SoomlaStore
    {
        public static bool IabServiceStarted { get; private set; }
        // Only a test sets this: the billing stand-in then answers market purchases as paid.
        public static bool BillingAnswersPaid;
        public static readonly List<string> MarketPurchasesAsked = new List<string>();

        public static void Initialize(IStoreAssets assets)
        {
            var all = new List<VirtualItem>();
            all.AddRange(assets.GetCurrencies());
            all.AddRange(assets.GetGoods());
            all.AddRange(assets.GetCurrencyPacks());
            foreach (var item in all)
                StoreInfo.items[item.ItemId] = item;
            foreach (var category in assets.GetCategories())
                foreach (var id in category.GoodItemIds)
                    StoreInfo.categoryOf[id] = category;
            Debug.Log("Soomla: store initialized with " + all.Count + " items");
            if (StoreEvents.OnSoomlaStoreInitialized != null)
                StoreEvents.OnSoomlaStoreInitialized();
        }

        public static void StartIabServiceInBg()
        {
            Debug.Log("Billing: start service");
            IabServiceStarted = true;
        }

        public static void StopIabServiceInBg()
        {
            Debug.Log("Billing: stop service");
            IabServiceStarted = false;
        }

        internal static void BuyWithMarket(PurchasableVirtualItem item, PurchaseWithMarket price)
        {
            MarketPurchasesAsked.Add(price.MarketItem.ProductId);
            if (!IabServiceStarted || !BillingAnswersPaid)
            {
                Debug.Log("Billing: purchase " + price.MarketItem.ProductId + " not paid");
                return;
            }
            Debug.Log("Billing: purchase " + price.MarketItem.ProductId + " paid");
            StoreInventory.GiveItem(item.ItemId, 1);
            if (StoreEvents.OnItemPurchased != null)
                StoreEvents.OnItemPurchased(item, "");
        }

        // Tests: forget the catalogue, balances, equips, billing state and event handlers.
        public static void Reset()
        {
            StoreInfo.items.Clear();
            StoreInfo.categoryOf.Clear();
            StoreInventory.balances.Clear();
            StoreInventory.equipped.Clear();
            IabServiceStarted = false;
            BillingAnswersPaid = false;
            MarketPurchasesAsked.Clear();
            StoreEvents.OnSoomlaStoreInitialized = null;
            StoreEvents.OnCurrencyBalanceChanged = null;
            StoreEvents.OnGoodBalanceChanged = null;
            StoreEvents.OnGoodEquipped = null;
            StoreEvents.OnGoodUnEquipped = null;
            StoreEvents.OnItemPurchased = null;
        }
    }

    public static class StoreInventory
    {
        internal static readonly Dictionary<string, int> balances = new Dictionary<string, int>();
        internal static readonly HashSet<string> equipped = new HashSet<string>();

        /// <summary>
        /// Any id without a recorded balance gives 0 here, even one missing from the catalogue, for
        /// which Soomla throws VirtualItemNotFoundException.
        /// </summary>
        public static int GetItemBalance(string itemId)
        {
            int balance;
            return itemId != null && balances.TryGetValue(itemId, out balance) ? balance : 0;
        }

        public static void GiveItem(string itemId, int amount)
        {
            VirtualItem item = StoreInfo.GetItemByItemId(itemId);
            if (item is VirtualCurrencyPack pack)
                ChangeBalance(StoreInfo.GetItemByItemId(pack.CurrencyItemId), pack.CurrencyAmount * amount);
            else if (item != null)
                ChangeBalance(item, amount);
        }

        public static void BuyItem(string itemId)
        {
            var item = StoreInfo.GetItemByItemId(itemId) as PurchasableVirtualItem;
            if (item == null)
                return;
            if (item.PurchaseType is PurchaseWithMarket market)
            {
                SoomlaStore.BuyWithMarket(item, market);
                return;
            }
            var price = (PurchaseWithVirtualItem)item.PurchaseType;
            // Too small a balance only logs and returns here, where Soomla throws
            // InsufficientFundsException.
            if (GetItemBalance(price.TargetItemId) < price.Amount)
            {
                Debug.Log("Soomla: not enough " + price.TargetItemId + " to buy " + itemId);
                return;
            }
            ChangeBalance(StoreInfo.GetItemByItemId(price.TargetItemId), -price.Amount);
            GiveItem(itemId, 1);
            if (StoreEvents.OnItemPurchased != null)
                StoreEvents.OnItemPurchased(item, "");
        }

        public static void EquipVirtualGood(string itemId)
        {
            var good = StoreInfo.GetItemByItemId(itemId) as EquippableVG;
            if (good == null || equipped.Contains(itemId))
                return;
            // An unowned good only logs and returns here, where Soomla throws
            // NotEnoughGoodsException.
            if (GetItemBalance(itemId) < 1)
            {
                Debug.Log("Soomla: cannot equip " + itemId + ", not owned");
                return;
            }
            VirtualCategory category;
            if (good.Equipping == EquippableVG.EquippingModel.CATEGORY && StoreInfo.categoryOf.TryGetValue(itemId, out category))
                foreach (var other in category.GoodItemIds)
                    if (other != itemId)
                        UnEquipVirtualGood(other);
            equipped.Add(itemId);
            if (StoreEvents.OnGoodEquipped != null)
                StoreEvents.OnGoodEquipped(good);
        }

        public static void UnEquipVirtualGood(string itemId)
        {
            if (!equipped.Remove(itemId))
                return;
            if (StoreEvents.OnGoodUnEquipped != null)
                StoreEvents.OnGoodUnEquipped((EquippableVG)StoreInfo.GetItemByItemId(itemId));
        }

        public static bool IsVirtualGoodEquipped(string itemId)
        {
            return itemId != null && equipped.Contains(itemId);
        }

        static void ChangeBalance(VirtualItem item, int amount)
        {
            if (item == null)
                return;
            int old = GetItemBalance(item.ItemId);
            int balance = old + amount;
            if (item is LifetimeVG && balance > 1)
                balance = 1;
            int added = balance - old;
            if (added == 0)
                return;
            balances[item.ItemId] = balance;
            if (item is VirtualCurrency currency && StoreEvents.OnCurrencyBalanceChanged != null)
                StoreEvents.OnCurrencyBalanceChanged(currency, balance, added);
            else if (item is VirtualGood good && StoreEvents.OnGoodBalanceChanged != null)
                StoreEvents.OnGoodBalanceChanged(good, balance, added);
        }
    }
}
