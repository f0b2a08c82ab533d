/*
 * Shows the balance of the good named by itemId, preceded by prefix. It reads the balance once in
 * Start and then follows good balance events until destroyed.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public class CKItemBalanceLabel : MonoBehaviour {
    public string itemId;
    public Text balanceLabel;
    public string prefix;

    private void Start() {
        // With no label assigned, the first Text on this object or its children is used.
        if (balanceLabel == null) {
            balanceLabel = GetComponentInChildren<Text>();
        }

        StoreEvents.OnGoodBalanceChanged += OnGoodBalanceChanged;
        balanceLabel.text = prefix + StoreInventory.GetItemBalance(itemId).ToString();
    }

    private void OnDestroy() {
        StoreEvents.OnGoodBalanceChanged -= OnGoodBalanceChanged;
    }

    private void OnGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
        if (good.ItemId == itemId) {
            balanceLabel.text = prefix + balance.ToString();
        }
    }
}
