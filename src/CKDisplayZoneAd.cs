/*
 * Once the object starts, it waits afterTime seconds and then asks the ad manager singleton to
 * show the ad for `zone`.
 */
using TalroLor.Ads;
using System.Collections;
using UnityEngine;

public class CKDisplayZoneAd : MonoBehaviour
{
    public string zone;
    public float afterTime;

    private void Start()
    {
        StartCoroutine(DisplayAdCoroutine());
    }

    private IEnumerator DisplayAdCoroutine()
    {
        yield return new WaitForSeconds(afterTime);
        CKAdManager.Instance.DisplayZoneAd(zone);
    }
}
