// Stand-in for the Soomla store's catalogue types (replacement: the items the store keeps and sells).
using System.Collections.Generic;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public abstract class VirtualItem
    {
        public string Description { get; private set; }
        public string ItemId { get; private set; }

        /// <summary>
        /// The name argument is dropped, so items here have no Name property, unlike Soomla's
        /// VirtualItem.
        /// </summary>
        protected VirtualItem(string name, string description, string itemId)
        {
            Description = description;
            ItemId = itemId;
        }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public abstract class PurchaseType
    {
        public PurchasableVirtualItem AssociatedItem { get; internal set; }
    }

    public class PurchaseWithVirtualItem : PurchaseType
    {
        public string TargetItemId { get; private set; }
        public int Amount { get; private set; }

        public PurchaseWithVirtualItem(string targetItemId, int amount)
        {
            TargetItemId = targetItemId;
            Amount = amount;
        }
    }

    public class MarketItem
    {
        public string ProductId { get; private set; }
        // The billing stand-in gives no store details.
        public string MarketPriceAndCurrency { get; private set; } = "";

        /// <summary>
        /// The price argument is dropped here, where Soomla's MarketItem keeps it as its Price.
        /// </summary>
        public MarketItem(string productId, double price)
        {
            ProductId = productId;
        }
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public MarketItem MarketItem { get; private set; }

        public PurchaseWithMarket(string productId, double price)
        {
            MarketItem = new MarketItem(productId, price);
        }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType { get; private set; }

        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
            purchaseType.AssociatedItem = this;
        }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    // Owned at most once.
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class EquippableVG : LifetimeVG
    {
        /// <summary>
        /// Only CATEGORY exists here, where Soomla's EquippingModel also has LOCAL and GLOBAL.
        /// </summary>
        public enum EquippingModel { CATEGORY }

        public EquippingModel Equipping { get; private set; }

        public EquippableVG(EquippingModel equippingModel, string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
            Equipping = equippingModel;
        }

        public void Equip()
        {
            StoreInventory.EquipVirtualGood(ItemId);
        }

        public void Unequip()
        {
            StoreInventory.UnEquipVirtualGood(ItemId);
        }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public int CurrencyAmount { get; private set; }
        public string CurrencyItemId { get; private set; }

        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }
    }

    public class VirtualCategory
    {
        public List<string> GoodItemIds { get; private set; }

        /// <summary>
        /// The name argument is dropped here, where Soomla's VirtualCategory keeps it as its Name.
        /// </summary>
        public VirtualCategory(string name, List<string> goodItemIds)
        {
            GoodItemIds = goodItemIds;
        }
    }
}
