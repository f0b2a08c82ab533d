/*
 * Closes the alert by deactivating its GameObject, either on an Escape key press or when
 * RequestHide is called.
 */
using UnityEngine;

public class CKStoreAlert : MonoBehaviour
{
    public void RequestHide()
    {
        Hide();
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            RequestHide();
        }
    }
    private void Hide()
    {
        // Once the object is inactive, Update stops running, so Escape is no longer checked.
        gameObject.SetActive(false);
    }
}
