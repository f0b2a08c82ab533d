/*
 * Finds its screen manager on this object or a parent at Start, and sends show and hide requests
 * through it; pressing Escape sends a pop request.
 */
using UnityEngine;

public class CKScreen : MonoBehaviour
{

    [HideInInspector]
    public CKScreensManager screensManager;

    public virtual void Start()
    {
        // Requests rely on this field, so they only work after Start has run and a manager was
        // found.
        screensManager = GetComponentInParent<CKScreensManager>();
    }


    public void RequestShow()
    {
        screensManager.RequestPushScreen(this);
    }
    public void RequestHide()
    {
        screensManager.RequestPopScreen();
    }

    public virtual void Show()
    {
        this.gameObject.SetActive(true);

    }
    public virtual void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public virtual void Destroy()
    {
        Destroy(this.gameObject);
    }


    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Every active screen runs Update, so each one sends its own pop request for a single
            // Escape press.
            RequestHide();
        }
    }
}
