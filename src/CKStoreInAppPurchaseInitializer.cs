/*
 * Starts the in-app purchase background service in Start and stops it when this component is
 * destroyed.
 */
using UnityEngine;

public class CKStoreInAppPurchaseInitializer : MonoBehaviour {
    void Start()
    {
        Debug.Log("CK: Initializing in app purchases service");
        Soomla.Store.SoomlaStore.StartIabServiceInBg ();
    }

    void OnDestroy()
    {
        Debug.Log("CK: Stopping in app purchases service");
        Soomla.Store.SoomlaStore.StopIabServiceInBg ();
    }
}
