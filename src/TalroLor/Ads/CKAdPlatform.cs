/*
 * Base component for one ad or analytics service. Its capability flags default to off, and its
 * virtual methods default to doing nothing or returning false. CKAdManager reads the flags and
 * priority fields to place each subclass in its lists, sets initialized after calling Initialize,
 * and listens to the two unlock events. Subclasses raise events through the protected helpers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace TalroLor.Ads {
	public abstract class CKAdPlatform : MonoBehaviour
	{
		public event Action<string> unlockRewardSuccessEvent;
		public event Action<string> unlockRewardFailEvent;
		/// <summary>
		/// Raised through ShowAdForRewardEvent; CKAdManager does not forward this event.
		/// </summary>
		public event Action<string> showAdForRewardEvent;
		
		/// <summary>
		/// Written by CKAdManager after Initialize returns, and hidden from the inspector because
		/// it is runtime state.
		/// </summary>
		[HideInInspector] public bool initialized = false;
		/// <summary>
		/// Higher values initialize first. zonePriorityValue and rewardPriorityValue below also put
		/// higher values first in their lists.
		/// </summary>
		public int initializationPriorityValue = 0;
		public float afterInitializationDelay = 0;
		
		public int zonePriorityValue = 5;
		public int rewardPriorityValue = 5;
		
		//////////////////
		// BASE METHODS //
		//////////////////
		public virtual bool platformEnabled {
			get { return true; }
		}
		
		public virtual bool bannerAble {
			get { return false; }
		}
		
		public virtual bool zoneAble {
			get { return false; }
		}
		
		public virtual bool rewardAble {
			get { return false; }
		}
		
		public virtual bool eventAble {
			get { return false; }
		}
		
		public virtual void Initialize() { }
		
		////////////////////
		// BANNER METHODS //
		////////////////////
		public virtual void DisplayBanner(BannerPosition position, BannerType type) { }
		public virtual void HideBanner() { }
		
		
		//////////////////////
		// REWARDED METHODS //
		//////////////////////
		public virtual bool CanDisplayAdForReward(string reward) { return false; }
		
		/// <summary>
		/// A true result makes CKAdManager stop trying lower-priority platforms.
		/// </summary>
		public virtual bool DisplayAdForReward(string reward) { return false; }
		
		protected void UnlockRewardSuccessEvent(string reward) {
			if (unlockRewardSuccessEvent != null) unlockRewardSuccessEvent(reward);
		}
		protected void UnlockRewardFailEvent(string reward) {
			if (unlockRewardFailEvent != null) unlockRewardFailEvent(reward);
		}
		
		protected void ShowAdForRewardEvent(string reward) {
			if (showAdForRewardEvent != null) showAdForRewardEvent(reward);
		}
		
		////////////////////
		// ZONED METHODS //
		/////////////////////
		public virtual void FetchAdForZone(string zone) { }
		
		public virtual bool IsAdForZoneReady(string zone) { return false; }
		
		public virtual void DisplayAdForZone(string zone) { }
		
		/////////////////////
		// EVENT METHODS //
		/////////////////////
		
		public virtual void TrackEvent(string eventName, Dictionary<string, string> parameters = null) { }
		
		public virtual void TrackEventStart(string eventName, Dictionary<string, string> parameters = null) { }
		
		public virtual void TrackEventEnd(string eventName, Dictionary<string, string> parameters = null) { }
		
		
		
	}
}
