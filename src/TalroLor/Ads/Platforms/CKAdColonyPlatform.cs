/*
 * Connects the AdColony SDK as a reward-only platform. Each reward key maps to a placement id
 * through the parallel rewardsKeys and rewardKeyToAndroidPlacementId arrays. Availability checks
 * and playback look up the placement for the requested reward. The SDK's V4VC result callback is
 * turned into the base class's success or fail event. Whether the platform is enabled depends on
 * androidEnabled alone.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TalroLor.Ads;

namespace TalroLor.Ads.Platforms {
	public class CKAdColonyPlatform : CKAdPlatform {
		
		public bool androidEnabled = true;
		public bool iosEnabled = true;
		public string androidAppID = string.Empty;
		public string iosAppID = string.Empty;
		
		/// <summary>
		/// Parallel with rewardKeyToAndroidPlacementId: the key at index i maps to the placement id
		/// at index i.
		/// </summary>
		public string[] rewardsKeys;
		public string[] rewardKeyToAndroidPlacementId;
		public string[] rewardKeyToIOSPlacementId;
		
		/// <summary>
		/// Built in Initialize and null until then, so the reward methods need Initialize to have
		/// run.
		/// </summary>
		Dictionary<String, String> rewardKeyToPlacementIdDict;
		
		public override bool platformEnabled {
			get { return androidEnabled; }
		}
		
		public override bool bannerAble {
			get { return false; }
		}
		
		public override bool rewardAble {
			get { return true; }
		}
		
		public override bool zoneAble {
			get { return false; }
		}
		
		public override bool eventAble {
			get { return false; }
		}
		/////////////////
		// BASE METHODS //
		//////////////////
		public override void Initialize()
		{
			if (platformEnabled)
			{
				Debug.Log("CK: Initializing AdColony");
				AdColony.Configure(string.Empty, androidAppID, rewardKeyToAndroidPlacementId);
				AdColony.OnV4VCResult = manageRewardedVideoResults;
				
				rewardKeyToPlacementIdDict = new Dictionary<string,string>();
				// The placement array must be at least as long as rewardsKeys, or indexing it
				// throws. A duplicate key keeps the later placement: keys {coins, coins} with ids
				// {a, b} map coins to b.
				for ( int i = 0; i < rewardsKeys.Length; i++)
				{
					string rewardKey = rewardsKeys[i];
					string placementId = rewardKeyToAndroidPlacementId[i];
					
					rewardKeyToPlacementIdDict[rewardKey] = placementId;
				}
			}
		}
		
		//////////////////////
		// REWARDED METHODS //
		//////////////////////
		public override bool CanDisplayAdForReward(string reward)
		{
			if( !platformEnabled ) {
				return false;
			}

			// The reward must be one of rewardsKeys; the dictionary indexer throws for any other
			// key.
			string placementId = rewardKeyToPlacementIdDict[reward];
			if ( AdColony.IsVideoAvailable(placementId) )
			{
				Debug.Log("CK: AdColony rewarded ad is available for reward " + reward);
				return true;
			}

			Debug.Log("CK: AdColony rewarded ad is not available for reward " + reward);
			return false;
		}
		
		public override bool DisplayAdForReward(string reward)
		{
			if( !platformEnabled ) {
				return false;
			}
			
			string placementId = rewardKeyToPlacementIdDict[reward];
			if ( AdColony.IsVideoAvailable(placementId) )
			{
				Debug.Log("CK: Displaying AdColony rewarded ad for reward " + reward);
				// True only means the video started; the reward arrives later through
				// manageRewardedVideoResults.
				AdColony.ShowV4VC(false, placementId);
				return true;
				
			}

			Debug.Log("CK: AdColony rewarded ad is not available for reward " + reward);
			return false;
		}

		/// <summary>
		/// Called by AdColony with the outcome. The rewardName comes from the SDK, not from the key
		/// passed to DisplayAdForReward, and amount is not used.
		/// </summary>
		private void manageRewardedVideoResults(bool success, string rewardName, int amount)
		{
			if (success)
			{
				Debug.Log("CK: Unlocking reward " + rewardName + " after watching AdColony rewarded ad");
				UnlockRewardSuccessEvent(rewardName);
			}
			else if (!success)
			{
				Debug.Log("CK: Could not unlock reward " + rewardName + ", AdColony rewarded ad exited before ending");
				UnlockRewardFailEvent(rewardName);
			}
		}
	}
}
