/*
 * Sets the store up once per run. Awake keeps the root object alive across scene loads and loads
 * the categories. Start subscribes to the store's ready event and then initializes the store with
 * CKStoreAssets. When that event fires, the handler hands out the starting items.
 */
using UnityEngine;
using Soomla.Store;

public class CKStoreInitializer : MonoBehaviour
{
    public bool resetAll;
    public string initialItemId;
    public string defaultCurrencyId;
    public int initialCurrencyAmount;
    public string [] initialEquippableItems;

    public string categoriesFile;

    /// <summary>
    /// Static, so copies of this component in scenes loaded later skip all setup.
    /// </summary>
    public static bool initialized = false;

    void Awake()
    {
        if (!initialized)
        {
            DontDestroyOnLoad(transform.root.gameObject);
            CKStoreCategories.LoadCategories(categoriesFile);
        }
    }

    void Start()
    {
        if (!initialized)
        {
            initialized = true;

            StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
            SoomlaStore.Initialize(new CKStoreAssets());
        }
    }

    void OnSoomlaStoreInitialized()
    {
        Debug.Log("CK: Store initialized, giving initial items");
        // Unsubscribing first means the grant logic runs once, even if the event fires again.
        StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaStoreInitialized;

        // A zero balance of the initial item marks a first run, so the starting currency is given
        // only with it.
        if(StoreInventory.GetItemBalance(initialItemId) == 0)
        {
            StoreInventory.GiveItem(initialItemId, 1);
            StoreInventory.GiveItem(defaultCurrencyId, initialCurrencyAmount);
        }

        foreach(var itemId in initialEquippableItems)
        {
            // An item is equipped only when it is given here, so an item the player already owns
            // keeps its current equip state.
            if(StoreInventory.GetItemBalance(itemId) == 0)
            {
                StoreInventory.GiveItem(itemId, 1);
                StoreInventory.EquipVirtualGood(itemId);
            }
        }
    }
}
