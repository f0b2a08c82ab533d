/*
 * Builds a store item's tile in Start from its CKStoreScreenItem: the image, an optional subname
 * and a price label that depends on ownership and purchase type. It subscribes to the item's
 * events so the label can later switch between equipped and owned, and unsubscribes in OnDestroy.
 */
using UnityEngine;
using Soomla.Store;
using UnityEngine.UI;
using I2.Loc;

[RequireComponent(typeof(CKStoreScreenItem))]
public class CKStoreScreenItemView : MonoBehaviour {

	CKStoreScreenItem screenItem;

	public Image itemImage;
	public Image iconImage;
	public Text priceText;

	public Sprite currencyIcon;
	public Sprite tickIcon;
	public Sprite inactiveTickIcon;

	public RectTransform subnamePanel;
	public Text subnameText;

	void Start () {
		screenItem = GetComponent<CKStoreScreenItem>();
		screenItem.OnItemSelected += OnItemSelected;
		screenItem.OnItemDeselected += OnItemDeselected;

		screenItem.OnItemEquipped += OnItemEquipped;
		screenItem.OnItemUnequipped += OnItemUnequipped;

		screenItem.OnItemPurchased += OnItemPurchased;

		// Setting UI
		itemImage.sprite = Resources.Load<Sprite>("Textures/" + screenItem.purchasableVirtualItem.ItemId);
		subnamePanel.gameObject.SetActive(false);
		// The panel shows only when the text before the first "|" is non-empty: "Cape|x" gives
		// "Cape" and shows it, while "|x" gives an empty string and leaves it hidden. The
		// localization key passed is the whole description.
		if (screenItem.purchasableVirtualItem.Description != string.Empty)
		{
			string desc = screenItem.purchasableVirtualItem.Description;
			int separator = desc.IndexOf("|");
			string description = (separator == -1) ? desc : desc.Substring(0, separator);
			if (!string.IsNullOrEmpty(description))
			{
				Debug.Log("Description: "+description);
		        subnamePanel.gameObject.SetActive(true);
		        subnameText.text = ScriptLocalization.Get(screenItem.purchasableVirtualItem.Description, false);
			}
		}

		// Setting price
		if (!screenItem.owned)
		{
			PurchasableVirtualItem item = screenItem.purchasableVirtualItem;
			// An item bought with a virtual item whose target id is "video" reads as free, with a
			// centered label and no currency icon. An amount of 0 also reads as free but keeps the
			// icon, and any other amount, such as 250, is shown as the number.
			if (item.PurchaseType is PurchaseWithVirtualItem)
			{
				PurchaseWithVirtualItem pt = item.PurchaseType as PurchaseWithVirtualItem;
				if (pt.TargetItemId == "video")
				{
					priceText.text = ScriptLocalization.Get("_FREE", false);
					Vector3 pos = priceText.transform.localPosition;
        			priceText.transform.localPosition = new Vector3(0, pos.y, pos.z);
        			priceText.alignment = TextAnchor.MiddleCenter;

					iconImage.enabled = false;
				}
				else if (pt.Amount == 0)
				{									
					priceText.text = ScriptLocalization.Get("_FREE", false);
				}
				else
				{
					priceText.text = pt.Amount.ToString();
				}
			}
			else if (item.PurchaseType is PurchaseWithMarket)
			{
				PurchaseWithMarket pt = item.PurchaseType as PurchaseWithMarket;
				// Market items swap in the associated item's texture and show the store's trimmed
				// price string, falling back to the localized buy label when that is blank; the
				// icon is hidden and the label centered.
				itemImage.sprite = Resources.Load<Sprite>("Textures/" + pt.AssociatedItem.ItemId);
				priceText.text = pt.MarketItem.MarketPriceAndCurrency.Trim();
				if (string.IsNullOrEmpty(priceText.text))
					priceText.text = ScriptLocalization.Get("_BUY", false);
				
				Vector3 pos = priceText.transform.localPosition;
				priceText.transform.localPosition = new Vector3(0, pos.y, pos.z);
				priceText.alignment = TextAnchor.MiddleCenter;

				iconImage.enabled = false;
			}
		}
		else
		{
			// Owned items show the equipped or owned label with the matching tick sprite, the same
			// pair that the equip and unequip handlers set later.
			priceText.text = (screenItem.equipped) ? ScriptLocalization.Get("_EQUIPPED", false) : ScriptLocalization.Get("_OWNED", false);
			iconImage.sprite = (screenItem.equipped) ? tickIcon : inactiveTickIcon;
		}
	}

	void OnDestroy()
	{
		screenItem.OnItemSelected -= OnItemSelected;
		screenItem.OnItemDeselected -= OnItemDeselected;

		screenItem.OnItemEquipped -= OnItemEquipped;
		screenItem.OnItemUnequipped -= OnItemUnequipped;

		screenItem.OnItemPurchased -= OnItemPurchased;
	}

	void OnItemSelected()
	{
	}

	void OnItemDeselected()
	{

	}

	void OnItemEquipped()
	{
		iconImage.sprite = tickIcon;
		priceText.text = ScriptLocalization.Get("_EQUIPPED", false);

	}

	void OnItemUnequipped()
	{
		priceText.text = ScriptLocalization.Get("_OWNED", false);
		iconImage.sprite = inactiveTickIcon;
	}

	void OnItemPurchased()
	{
		if (screenItem.purchasableVirtualItem is LifetimeVG)
		{
			// Start hid the icon for free-by-video and market prices; the owned tick needs it.
			iconImage.enabled = true;
			iconImage.sprite = inactiveTickIcon;
			priceText.text = (screenItem.equipped) ? ScriptLocalization.Get("_EQUIPPED", false) : ScriptLocalization.Get("_OWNED", false);
		}
			
	}
}
