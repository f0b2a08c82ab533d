/*
 * Reports eventName to the ad manager each time this object is enabled.
 */
using UnityEngine;

public class CKTrackEnableEvent : MonoBehaviour
{
    public string eventName;

    private void OnEnable()
    {
        TalroLor.Ads.CKAdManager.Instance.TrackEvent(eventName);
    }
}
