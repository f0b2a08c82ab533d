/*
 * Connects the Vungle SDK as a reward-only platform. It remembers which reward key an ad was
 * started for and settles it when the SDK reports how much of the ad was watched. Availability is
 * a single global check, so the reward key does not affect whether an ad can play.
 */
using UnityEngine;
using TalroLor.Ads;

namespace TalroLor.Ads.Platforms {
	public class CKVunglePlatform : CKAdPlatform {
		
		public string androidAppID = string.Empty;
		public string iosAppID = string.Empty;

		/// <summary>
		/// Pending reward key, set when an ad starts and cleared after each viewed callback.
		/// </summary>
		string currrentReward = null;
		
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
		
		public override void Initialize()
		{
			Debug.Log("CK: Initializing Vungle");
			
			Vungle.init(androidAppID, iosAppID);
			
			Vungle.onAdViewedEvent += manageRewardedVideoResults;
		}
		
		
		//////////////////////
		// REWARDED METHODS //
		//////////////////////
		public override bool CanDisplayAdForReward(string reward)
		{
			if ( Vungle.isAdvertAvailable() )
			{
				Debug.Log("CK: Vungle rewarded ad is available for reward " + reward);
				return true;
			}

			Debug.Log("CK: Vungle rewarded ad is not available for reward " + reward);
			return false;
		}
		
		public override bool DisplayAdForReward(string reward)
		{
			if ( Vungle.isAdvertAvailable() )
			{
				Debug.Log("CK: Displaying Vungle rewarded ad for reward " + reward);
				currrentReward = reward;
				Vungle.playAd(true, string.Empty);
				return true;
			}

			Debug.Log("CK: Vungle rewarded ad is not available for reward " + reward);
			return false;
		}

		private void manageRewardedVideoResults( double watched, double total )
		{
			Debug.Log("CK: Unlocking reward " + currrentReward + " after watching Vungle rewarded ad");
			// Success needs more than 85 percent watched: 26 of 30 seconds gives about 0.87 and
			// unlocks the reward, while 25 of 30 gives about 0.83 and raises the fail event.
			if( watched / total > 0.85 )
			{
				UnlockRewardSuccessEvent(currrentReward);
			} else {
				UnlockRewardFailEvent(currrentReward);
			}
			currrentReward = null;
		}
	}
}
