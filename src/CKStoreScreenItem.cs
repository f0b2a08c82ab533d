/*
 * Tracks one store item's owned and equipped state, read from the store inventory in Start, and
 * turns UI requests into calls on its items screen or on the equippable good. Equip and Unequip
 * only ask the store; the flags change and the events fire when Equipped, Unequipped or Purchased
 * is called.
 */
using UnityEngine;
using Soomla.Store;

public class CKStoreScreenItem : MonoBehaviour {

	[HideInInspector]
	public CKItemsStoreScreen storeScreen;

	public PurchasableVirtualItem purchasableVirtualItem;

	public System.Action OnItemSelected;
	public System.Action OnItemDeselected;

	public System.Action OnItemEquipped;
	public System.Action OnItemUnequipped;

	public System.Action OnItemPurchased;

	[HideInInspector]
	public bool equipped;
	[HideInInspector]
	public bool owned;

	void Start () {
		// Currency packs are never marked owned or equipped, so RequestPurchase always sends them
		// to the screen for purchase.
		if (purchasableVirtualItem is VirtualCurrencyPack)
		{
			owned = false;
			equipped = false;	
		}
		else
		{
			owned = StoreInventory.GetItemBalance(purchasableVirtualItem.ItemId)>0;
			equipped = StoreInventory.IsVirtualGoodEquipped(purchasableVirtualItem.ItemId);
		}
	}

	public void RequestSelect()
	{
		storeScreen.RequestSelectItem(this);
	}

	public void RequestPurchase()
	{
		// For an item already owned, the purchase button toggles equipping instead of buying
		// again.
		if (!owned)
			storeScreen.RequestPurchaseItem(this);
		else
			RequestEquip();
	}

	public void RequestEquip()
	{
		EquippableVG equippableVG = purchasableVirtualItem as EquippableVG;
		// An equipped item is unequipped only if its description contains "Unequipable"; otherwise
		// Equip is called, even when the item is already equipped.
		if (equipped && equippableVG.Description.Contains("Unequipable"))
		{
			// For this game enable to unequip capes, skins, props, etc
			Debug.Log("Unequipping");
			Unequip();
		}
		else
			Equip();
	}

	public void Select()
	{
		OnItemSelected();
	}

	public void Deselect()
	{
		OnItemDeselected();
	}

	public void Equip()
	{
		EquippableVG equippableVG = purchasableVirtualItem as EquippableVG;
		equippableVG.Equip();
	}

	public void Equipped()
	{
		equipped = true;
		if (OnItemEquipped != null)
			OnItemEquipped();
	}

	public void Unequip()
	{
		EquippableVG equippableVG = purchasableVirtualItem as EquippableVG;
		equippableVG.Unequip();
	}

	public void Unequipped()
	{
		equipped = false;
		if (OnItemUnequipped != null)
			OnItemUnequipped();
	}

	public void Purchased()
	{
		owned = true;
		if (OnItemPurchased != null)
			OnItemPurchased();
	}

}
