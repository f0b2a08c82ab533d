/*
 * Keeps one persistent ad manager that collects the ad platform components on its child objects
 * and routes banner, rewarded, zone and event tracking calls to them. Awake sorts the platforms
 * into capability lists, and orders the reward and zone lists by descending priority. Start then
 * initializes the enabled platforms one at a time. Each banner, reward and zone request uses only
 * platforms whose initialized flag the startup coroutine has already set. Reward outcomes from the
 * platforms are re-raised through the manager's own two events. A persisted flag turns off banners
 * and zone ads but not rewarded ads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
namespace TalroLor.Ads
{
	public class CKAdManager : MonoBehaviour
	{
		public event Action<string> unlockRewardSuccessEvent;
		public event Action<string> unlockRewardFailEvent;
		public const string DISABLE_ADS_KEY = "CK_DISABLE_ADS";
		/// <summary>
		/// Seconds FetchZoneAdCoroutine waits after each platform's fetch before it checks
		/// readiness and moves on to the next platform.
		/// </summary>
		public float fetchZoneDelay = 5.0f;
		CKAdPlatform[] platforms;
		CKAdPlatform[] rewardPlatforms;
		CKAdPlatform[] zonePlatforms;
		CKAdPlatform[] bannerPlatforms;
		CKAdPlatform[] eventPlatforms;
		/// <summary>
		/// Index into bannerPlatforms of the banner currently shown, or -1 when no banner is shown.
		/// </summary>
		int currentBannerPlatform = -1;
		bool disableAds = false;
		
		static CKAdManager _instance;
		public static CKAdManager Instance
		{
			get
			{
				// A manager created here has no child platforms, so all its lists come out empty
				// and its requests do nothing or return false. AddComponent runs Awake at once,
				// which assigns _instance before the return.
				if (_instance == null)
				{
					Debug.LogWarning("Missing AdManager component in the scene, creating it empty");
					var adManager = new GameObject("AdManager");
					adManager.AddComponent<CKAdManager>();
				}
				
				return _instance;
			}
		}
		
		public static bool Initialized
		{
			get
			{
				// True once any manager has run Awake; it says nothing about whether the platforms
				// have finished initializing.
				return _instance != null;
			}
		}
		
		void Awake()
		{
			// A second manager, for example one in a scene loaded later, destroys its own
			// GameObject so that the first one and its platforms stay in charge.
			if (_instance != null)
			{
				GameObject.Destroy(gameObject);
				return;
			}
			
			_instance = this;
			DontDestroyOnLoad(gameObject);
			
			
			// A stored 1 comes from DisableAdsForever in an earlier run; a missing key reads as 0
			// and leaves ads on.
			disableAds = PlayerPrefs.GetInt(DISABLE_ADS_KEY) == 1;
			platforms = GetComponentsInChildren<CKAdPlatform>();
			rewardPlatforms = Array.FindAll(platforms, platform => platform.platformEnabled && platform.rewardAble);
			// Comparing platform2 to platform1 sorts in descending order, so a platform with
			// rewardPriorityValue 10 is tried before one with the default 5.
			Array.Sort(rewardPlatforms, (platform1, platform2) => platform2.rewardPriorityValue.CompareTo(platform1.rewardPriorityValue));
			Debug.Log("Reward Platforms " + rewardPlatforms);
			zonePlatforms = Array.FindAll(platforms, platform => platform.platformEnabled && platform.zoneAble);
			Array.Sort(zonePlatforms, (platform1, platform2) => platform2.zonePriorityValue.CompareTo(platform1.zonePriorityValue));
			Debug.Log("Zone Platforms " + zonePlatforms);
			// Banner platforms are not sorted because DisplayBanner picks one at random.
			bannerPlatforms = Array.FindAll(platforms, platform => platform.platformEnabled && platform.bannerAble);
			eventPlatforms = Array.FindAll(platforms, platform => platform.platformEnabled && platform.eventAble);
		}
		
		// Use this for initialization
		void Start()
		{
			StartCoroutine(InitializeAdPlatformsCoroutine());
		}
		
		IEnumerator InitializeAdPlatformsCoroutine()
		{
			List<CKAdPlatform> initializePlatforms = new List<CKAdPlatform>(platforms);
			// The order is descending here too, so initializationPriorityValue 3 starts before 0.
			// Disabled platforms stay in the list but are passed over below.
			initializePlatforms.Sort((platform1, platform2) => platform2.initializationPriorityValue.CompareTo(platform1.initializationPriorityValue));
			
			foreach(CKAdPlatform adPlatform in initializePlatforms)
			{
				if( adPlatform.platformEnabled )
				{
					adPlatform.Initialize();
					// Set only after Initialize returns. Until then the request methods skip this
					// platform, including during the delays of earlier platforms.
					adPlatform.initialized = true;
					if( adPlatform.rewardAble ) {
						adPlatform.unlockRewardSuccessEvent += UnlockRewardSuccess;
						adPlatform.unlockRewardFailEvent += UnlockRewardFail;
					}
					// The next platform waits this many seconds, so with delays of 2 and 3 the
					// third enabled platform starts about 5 seconds after Start.
					yield return new WaitForSeconds(adPlatform.afterInitializationDelay);
				}
			}
		}
		
		//////////////////////
		// BANNER FUNCTIONS //
		//////////////////////
		public void DisplayBanner(BannerPosition position = BannerPosition.BottomCenter, BannerType type = BannerType.Smart)
		{
			if (disableAds)
			{
				return;
			}
			
			// The previous banner is hidden even if the new pick turns out not to be initialized,
			// which leaves no banner shown.
			if( currentBannerPlatform != -1 ) {
				bannerPlatforms[currentBannerPlatform].HideBanner();
			}
			if( bannerPlatforms.Length > 0 ) {
				// Random.Range with int bounds excludes the maximum, so the index is always valid
				// for the array.
				currentBannerPlatform = UnityEngine.Random.Range(0, bannerPlatforms.Length);
				CKAdPlatform randomBannerPlatform = bannerPlatforms[currentBannerPlatform];
				if (randomBannerPlatform.initialized)
				{
					bannerPlatforms[currentBannerPlatform].DisplayBanner(position, type);
				}
				else
				{
					// No other platform is tried, so this call shows nothing.
					currentBannerPlatform = -1;
				}
			}
		}
		
		public void HideBanner()
		{
			if( currentBannerPlatform != -1 ) {
				bannerPlatforms[currentBannerPlatform].HideBanner();
				currentBannerPlatform = -1;
			}
		}
		
		/////////////////////
		// REWARD FUNCTION //
		/////////////////////
		public bool CanDisplayAdForReward(string reward)
		{
			// Reports whether any initialized reward platform can show an ad for this reward,
			// checking them in priority order. Rewarded ads ignore disableAds.
			foreach (var platform in rewardPlatforms)
			{
				if (platform.initialized)
				{
					if( platform.CanDisplayAdForReward(reward) ) {
						return true;
					}
				}
			}
			
			return false;
		}
		
		public bool DisplayAdForReward(string reward)
		{
			// Tries each initialized reward platform in priority order and stops at the first one
			// that starts an ad; false means none could. The reward is granted later through
			// unlockRewardSuccessEvent, not by this return value.
			foreach (var platform in rewardPlatforms)
			{
				if (platform.initialized)
				{
					if( platform.DisplayAdForReward(reward) ) {
						return true;
					}
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// These handlers are hooked to every initialized reward platform and pass the reward key
		/// unchanged to the manager's subscribers.
		/// </summary>
		private void UnlockRewardSuccess(string reward) {
			if (unlockRewardSuccessEvent != null) unlockRewardSuccessEvent(reward);
		}
		private void UnlockRewardFail(string reward) {
			if (unlockRewardFailEvent != null) unlockRewardFailEvent(reward);
		}
		
		
		////////////////////
		// ZONE FUNCTIONS //
		////////////////////
		public void FetchZoneAd(string zone)
		{
			if (disableAds)
			{
				return;
			}
			
			StartCoroutine(FetchZoneAdCoroutine(zone));
		}
		
		IEnumerator FetchZoneAdCoroutine(string zone)
		{
			// Goes down zonePlatforms in priority order: it fetches if the platform is not ready,
			// waits fetchZoneDelay, and stops once that platform is ready, otherwise it tries the
			// next one. With the default 5 seconds and two platforms where the first never loads,
			// the second is asked after 5 seconds and checked after 10. A platform that is already
			// ready still costs one wait before the stop.
			foreach (var platform in zonePlatforms)
			{
				if (platform.initialized)
				{
					if( !platform.IsAdForZoneReady(zone) ) {
						platform.FetchAdForZone(zone);
					}
					
					
					yield return new WaitForSeconds(fetchZoneDelay);
					
					if( platform.IsAdForZoneReady(zone) ) {
						yield break;
					}
				}
			}
		}
		
		public void DisplayZoneAd(string zone)
		{
			if (disableAds)
			{
				return;
			}
			
			foreach (var platform in zonePlatforms)
			{
				// The first ready platform in priority order shows the ad and is told to fetch its
				// next one straight away.
				if (platform.initialized && platform.IsAdForZoneReady(zone))
				{
					platform.DisplayAdForZone(zone);
					platform.FetchAdForZone(zone);
					return;
				}
			}
		}
		
		
		///////////////////////
		// TRACKING FUNCTION //
		///////////////////////
		public void TrackEvent(string eventName, Dictionary<string,string> parameters = null)
		{
			// Forwards to every event platform; unlike the other request paths, this loop does not
			// look at initialized.
			foreach (var platform in eventPlatforms)
			{
				platform.TrackEvent(eventName, parameters);
			}
		}
		
		public void TrackEventStart(string eventName, Dictionary<string,string> parameters = null)
		{
			foreach (var platform in eventPlatforms)
			{
				platform.TrackEventStart(eventName, parameters);
			}
		}
		
		public void TrackEventEnd(string eventName, Dictionary<string,string> parameters = null)
		{
			foreach (var platform in eventPlatforms)
			{
				platform.TrackEventEnd(eventName, parameters);
			}
		}
		
		/// <summary>
		/// Hides any banner and stops later banners and zone ads for this session. It also stores
		/// the flag, so Awake reads it on later launches.
		/// </summary>
		public void DisableAdsForever()
		{
			HideBanner();
			disableAds = true;
			PlayerPrefs.SetInt(DISABLE_ADS_KEY, 1);
		}
	}
}
