/*
 * Shows a call-for-coop button only while the juggler item named by jugglerItemId is not equipped.
 * It reveals the button for use only while a cutscene can play. Store equip and unequip events
 * toggle the whole GameObject. Update, which runs only while the object is active, animates the
 * button in or out and switches its interactable state and back collider together.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public class JUGCallForCoopActionButton : MonoBehaviour
{
    public string jugglerItemId;
    public Transform backCollider;

    Animator cmpAnimator;
    Button cmpButton;

    void Awake()
    {
        cmpAnimator = GetComponent<Animator>();
        cmpButton = GetComponent<Button>();

        // The static store events hold references to this instance, so OnDestroy removes both
        // handlers.
        StoreEvents.OnGoodEquipped += OnGoodEquipped;
        StoreEvents.OnGoodUnEquipped += OnGoodUnEquipped;
    }

    void OnDestroy()
    {
        StoreEvents.OnGoodEquipped -= OnGoodEquipped;
        StoreEvents.OnGoodUnEquipped -= OnGoodUnEquipped;
    }

	void Start()
    {
        gameObject.SetActive(false);
        cmpAnimator.SetBool("hidden", true);
        cmpButton.interactable = false;
        backCollider.gameObject.SetActive(false);
        Invoke("Initialize", 1f);
	}

    void Initialize()
    {
        // Initialize sets visibility from the current inventory.
        gameObject.SetActive(!StoreInventory.IsVirtualGoodEquipped(jugglerItemId));
    }

    void OnGoodEquipped(EquippableVG vg)
    {
        if (vg.ItemId == jugglerItemId)
        {
            gameObject.SetActive(false);
        }
    }

    void OnGoodUnEquipped(EquippableVG vg)
    {
        if (vg.ItemId == jugglerItemId)
        {
            gameObject.SetActive(true);
        }
    }

	void Update()
    {
        // The button is revealed on juggler index 2, or from the third trick on. The hidden flag
        // makes each change run once per transition rather than every frame.
        if (JUGCinematics.Instance.CanPlayCutscene() && (JUGCinematics.Instance.activeJugglerIndex == 2 || JUGCinematics.Instance.GetTrickNumber() > 2))
        {
            if (cmpAnimator.GetBool("hidden"))
            {
                cmpAnimator.SetBool("hidden", false);
                cmpButton.interactable = true;
                backCollider.gameObject.SetActive(true);
            }
        }
        else if (!cmpAnimator.GetBool("hidden"))
        {
            cmpAnimator.SetBool("hidden", true);
            cmpButton.interactable = false;
            backCollider.gameObject.SetActive(false);
        }
	}
}
