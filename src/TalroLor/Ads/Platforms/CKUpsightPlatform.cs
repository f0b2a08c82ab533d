/*
 * Connects the Upsight SDK as a zone platform whose content units are preloaded and tracked in an
 * availability dictionary fed by preload callbacks. Rewards do not come through the reward request
 * path, because this class keeps the base reward methods that return false. Instead, the SDK's
 * unlocked-reward callback raises either the show-ad event or the unlock event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TalroLor.Ads;

namespace TalroLor.Ads.Platforms {
	public class CKUpsightPlatform : CKAdPlatform {
		
		public string androidAppToken = string.Empty;
		public string androidAppSecret = string.Empty;
		public string iosAppToken = string.Empty;
		public string iosAppSecret = string.Empty;
		public bool androidPushEnabled = false;
		public string androidPushProjectNumber = string.Empty;
		
		Dictionary<string,bool> upsightUnitAvailable;
		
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
			get { return false; }
		}
		
		public override void Initialize()
		{
			// Created before the callbacks are registered below, so they and the zone methods find
			// it.
			upsightUnitAvailable = new Dictionary<string,bool>();

			// The push project number is passed only when push is enabled; otherwise null is
			// passed.
			if( androidPushEnabled ) {
				Upsight.init(androidAppToken, androidAppSecret, androidPushProjectNumber);
				Upsight.registerForPushNotifications();
			} else {
				Upsight.init(androidAppToken, androidAppSecret, null);
			}
			
			UpsightManager.contentPreloadSucceededEvent += upsightContentPreloadSuccess;
			UpsightManager.contentPreloadFailedEvent += upsightContentPreloadFail;
			UpsightManager.unlockedRewardEvent += upsightRewardUnlocked;
			
			Upsight.requestAppOpen();
		}

		////////////////////
		// ZONED METHODS //
		/////////////////////
		public override void FetchAdForZone(string zone)
		{
			// Marked not ready until the preload-succeeded callback reports the unit.
			upsightUnitAvailable[zone] = false;
			Upsight.preloadContentRequest(zone, null);
		}
		
		public override bool IsAdForZoneReady(string zone)
		{
			return (upsightUnitAvailable.ContainsKey(zone)) && (upsightUnitAvailable[zone]);
		}
		
		public override void DisplayAdForZone(string zone)
		{
			Upsight.sendContentRequest(zone, false, true, null);
			// Shown content is treated as used up, so a new FetchAdForZone is needed before the
			// unit reads ready again.
			upsightUnitAvailable[zone] = false;
		}

		private void upsightContentPreloadSuccess(string unit) {
			upsightUnitAvailable[unit] = true;
		}

		private void upsightContentPreloadFail(string unit, string error) {
			upsightUnitAvailable[unit] = false;
		}
		
		private void upsightRewardUnlocked(UpsightReward reward) {
			string rewardName = reward.name;
			string prefix = "video_";
			// A name like video_coins loses its six-character prefix and raises
			// ShowAdForRewardEvent with coins. Any other name, such as coins, is unlocked
			// directly.
			if ( rewardName.StartsWith(prefix) ) {
				string rewardKey = rewardName.Substring(prefix.Length);
				ShowAdForRewardEvent(rewardKey);
			} else {
				UnlockRewardSuccessEvent(rewardName);
			}
		}
	}
}
