/*
 * Reports eventName to the ad manager as started on enable and ended on disable, doing nothing
 * while the manager is uninitialized.
 */
using UnityEngine;

public class CKTrackEnableDisableEvent : MonoBehaviour {

	public string eventName;


	void OnEnable()
	{
		if(TalroLor.Ads.CKAdManager.Initialized)
			TalroLor.Ads.CKAdManager.Instance.TrackEventStart(eventName);
	}

	void OnDisable()
	{
		if(TalroLor.Ads.CKAdManager.Initialized)
			TalroLor.Ads.CKAdManager.Instance.TrackEventEnd(eventName);
	}
}
