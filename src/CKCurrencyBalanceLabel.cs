/*
 * Shows the balance of the currency named by currencyId. It reads the balance once in Start, then
 * updates from currency balance events until it is destroyed.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public class CKCurrencyBalanceLabel : MonoBehaviour {
    public string currencyId;
    public Text currencyLabel;

    private void Start() {
        StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
        currencyLabel.text = StoreInventory.GetItemBalance(currencyId).ToString();
    }

    private void OnDestroy() {
        StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
    }

    private void OnCurrencyBalanceChanged(VirtualCurrency currency, int balance, int amountAdded) {
        if (currency.ItemId == currencyId) {
            currencyLabel.text = balance.ToString();
        }
    }
}
