/*
 * Connects the Flurry SDK as a zone, reward and event tracking platform. Zone readiness is cached
 * in a dictionary that SDK callbacks fill. Rewarded ads reuse the zone path on the one space named
 * by rewardSpace. The pending reward key is held until the video-completed callback grants it.
 * Tracking calls map onto plain, timed and ended Flurry events. Initialize must run first because
 * it creates the dictionary that the readiness checks read.
 */
using UnityEngine;
using System.Collections.Generic;
using TalroLor.Ads;

namespace TalroLor.Ads.Platforms {
	public class CKFlurryPlatform : CKAdPlatform {
		
		public string androidApiKey = string.Empty;
		public string iosApiKey = string.Empty;
		
		public bool rewardEnabled = true;
		/// <summary>
		/// Every reward key shares this single space, so the same ad is shown whatever reward is
		/// asked for.
		/// </summary>
		public string rewardSpace = "reward";
		public bool prefetchRewardSpace = true;
		
		public bool enableTestAds;

		/// <summary>
		/// Reward key of the ad in progress; null means a completed video grants nothing.
		/// </summary>
		string currentReward = null;
		/// <summary>
		/// Maps each zone name to its last reported availability and is written only by SDK
		/// callbacks. A zone that was never reported reads as not ready.
		/// </summary>
		Dictionary<string,bool> androidZoneAvailable = null;
		
		public override bool bannerAble {
			get { return false; }
		}
		
		public override bool rewardAble {
			get { return true; }
		}
		
		public override bool zoneAble {
			get { return true; }
		}
		
		public override bool eventAble {
			get { return true; }
		}
		/////////////////
		// BASE METHODS //
		//////////////////
		public override void Initialize()
		{
			Debug.Log("CK: Initializing Flurry");
			// Starts the session with the Android key and the enableTestAds flag.
			FlurryAndroid.onStartSession(androidApiKey, true, enableTestAds);
			
			FlurryAndroidManager.onVideoCompletedEvent += flurryVideoCompleted;
			// Both the availability and received-ad callbacks mark a space ready, and both failure
			// callbacks mark it not ready.
			FlurryAndroidManager.adAvailableForSpaceEvent += flurrySpaceAvailable;
			FlurryAndroidManager.spaceDidReceiveAdEvent += flurrySpaceAvailable;
			FlurryAndroidManager.adNotAvailableForSpaceEvent += flurrySpaceNotAvailable;
			FlurryAndroidManager.spaceDidFailToReceiveAdEvent += flurrySpaceNotAvailable;
			
			androidZoneAvailable = new Dictionary<string, bool>();
			if( rewardEnabled ) {
				currentReward = null;
				
				if (prefetchRewardSpace) {
					FetchAdForZone(rewardSpace);
				}
			}
		}
		
		////////////////////
		// ZONED METHODS //
		/////////////////////
		public override void FetchAdForZone(string zone)
		{
			Debug.Log("CK: Fetching Flurry ad for zone " + zone);
			FlurryAndroid.fetchAdsForSpace(zone, FlurryAdPlacement.InterstitialOnExit);
		}
		
		public override bool IsAdForZoneReady(string zone)
		{
			bool zoneAvailable = false;
			// ContainsKey guards the indexer, so an unknown zone returns false instead of
			// throwing.
			zoneAvailable = (androidZoneAvailable.ContainsKey(zone)) && (androidZoneAvailable[zone]);
			Debug.Log("CK: Is Flurry ad ready for zone " + zone + "? " + zoneAvailable);
			return zoneAvailable;
		}
		
		private void flurrySpaceAvailable(string zone)
		{
			Debug.Log("CK: Flurry ad for zone " + zone + " is now available");
			androidZoneAvailable[zone] = true;
		}
		
		private void flurrySpaceNotAvailable(string zone)
		{
			Debug.Log("CK: Flurry ad for zone " + zone + " is NOT available");
			androidZoneAvailable[zone] = false;
		}
		
		public override void DisplayAdForZone(string zone)
		{
			Debug.Log("CK: Displaying Flurry ad for zone " + zone);
			// Shown with the same InterstitialOnExit placement used for fetching.
			FlurryAndroid.displayAd(zone, FlurryAdPlacement.InterstitialOnExit, 0);
		}
		
		//////////////////////
		// REWARDED METHODS //
		//////////////////////
		private void flurryVideoCompleted(string zone)
		{
			// The zone argument is ignored. Any completed video grants the pending reward once and
			// clears it, so a second completion grants nothing. This platform raises no fail
			// event.
			if( rewardEnabled && currentReward != null ) {
				Debug.Log("CK: Unlocking reward " + currentReward + " after watching Flurry rewarded ad");
				UnlockRewardSuccessEvent(currentReward);
				currentReward = null;
			}
		}
		
		public override bool CanDisplayAdForReward(string reward)
		{
			if( !rewardEnabled ) {
				return false;
			}
			
			if( !IsAdForZoneReady(rewardSpace)) {
				Debug.Log("CK: Flurry rewarded ad is not available for reward " + reward);
				return false;
			}
			Debug.Log("CK: Flurry rewarded ad is available for reward " + reward);
			return true;
		}
		
		public override bool DisplayAdForReward(string reward)
		{
			if( !rewardEnabled ) {
				return false;
			}
			
			// Remembered for flurryVideoCompleted, which grants it when the video ends.
			currentReward = reward;
			
			if( !IsAdForZoneReady(rewardSpace) ) {
				Debug.Log("CK: Flurry rewarded ad is not available for reward " + reward);
				// An unready space triggers a fetch, so a later attempt may succeed.
				FetchAdForZone(rewardSpace);
				return false;
			}
			
			
			Debug.Log("CK: Displaying Flurry ad for reward " + reward);
			DisplayAdForZone(rewardSpace);
			// Fetching right after display prepares the next rewarded ad.
			FetchAdForZone(rewardSpace);
			
			return true;
		}
		
		/////////////////////
		// EVENT METHODS //
		/////////////////////
		public override void TrackEvent(string eventName, Dictionary<string, string> parameters = null)
		{
			// Null parameters use the logEvent overload without a dictionary.
			if (parameters == null)
			{
				FlurryAndroid.logEvent(eventName);
			}
			else
			{
				FlurryAndroid.logEvent(eventName, parameters);
			}
		}
		
		public override void TrackEventStart(string eventName, Dictionary<string, string> parameters = null)
		{
			if (parameters == null)
			{
				// The true argument makes this a timed event, which TrackEventEnd closes later
				// with the same name.
				FlurryAndroid.logEvent(eventName, true);
			}
			else
			{
				FlurryAndroid.logEvent(eventName, parameters, true);
			}
		}
		
		public override void TrackEventEnd(string eventName, Dictionary<string, string> parameters = null)
		{
			if (parameters == null)
			{
				FlurryAndroid.endTimedEvent(eventName);
			}
			else
			{
				FlurryAndroid.endTimedEvent(eventName, parameters);
			}
		}
	}
}
