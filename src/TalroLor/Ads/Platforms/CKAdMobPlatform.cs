/*
 * Connects the AdMob SDK as a banner and zone platform, where every zone shares one interstitial
 * unit, so the zone argument is ignored. Initialize can prefetch that interstitial. DisplayBanner
 * translates the shared BannerPosition and BannerType enums into the SDK's own values, and
 * HideBanner destroys the banner. CKAdManager drives the zone methods in a fetch, check-ready,
 * display cycle.
 */
using UnityEngine;
using TalroLor.Ads;

namespace TalroLor.Ads.Platforms {
	public class CKAdMobPlatform : CKAdPlatform {
		
		public string publisherId = string.Empty;
		
		public string androidBannerId = string.Empty;
		public string androidInterstitialId = string.Empty;
		
		public string iOSBannerId = string.Empty;
		public string iOSIntersititalId = string.Empty;
		
		/// <summary>
		/// When true, the interstitial is requested during Initialize, so a zone ad can be ready
		/// before the first FetchZoneAd.
		/// </summary>
		public bool prefetchInterstitial = true;
		
		public override bool bannerAble {
			get { return true; }
		}
		
		public override bool rewardAble {
			get { return false; }
		}
		
		public override bool zoneAble {
			get { return true; }
		}
		
		public override bool eventAble {
			get { return false; }
		}
		/////////////////
		// BASE METHODS //
		//////////////////
		public override void Initialize()
		{
			Debug.Log("CK: Initializing AdMob");
			if( prefetchInterstitial ) {
				AdMob.requestInterstital(androidInterstitialId, iOSIntersititalId );
			}
		}
		
		////////////////////
		// BANNER METHODS //
		////////////////////
		public override void DisplayBanner(BannerPosition position = BannerPosition.TopCenter, BannerType type = BannerType.Smart)
		{
			// The default arguments apply only to callers that omit them; CKAdManager always
			// passes both values.
			Debug.Log("CK: Displaying AdMob banner");
			var admobPosition = AdMobLocationForBannerPosition(position);
			var admobBanner = AdMobBannerForBannerType(type);
			AdMob.createBanner(iOSBannerId, androidBannerId, admobBanner, admobPosition);
		}
		
		public override void HideBanner()
		{
			Debug.Log("CK: Hiding AdMob banner");
			// The banner is destroyed rather than hidden, so the next DisplayBanner creates a new
			// one.
			AdMob.destroyBanner();
		}
		
		////////////////////
		// ZONED METHODS //
		/////////////////////
		public override void FetchAdForZone(string zone)
		{
			Debug.Log("CK: Fetching AdMob interstitial");
			AdMob.requestInterstital(androidInterstitialId, iOSIntersititalId);
		}
		
		public override bool IsAdForZoneReady(string zone)
		{
			// Readiness comes straight from the SDK on each call, and this class caches nothing.
			bool available = AdMob.isInterstitalReady();
			Debug.Log("CK: Is AdMob interstitial ready? " + available);
			return AdMob.isInterstitalReady();
		}
		
		public override void DisplayAdForZone(string zone)
		{
			Debug.Log("CK: Displaying Interstitial");
			// The interstitial is not re-requested here; CKAdManager.DisplayZoneAd calls
			// FetchAdForZone right after this.
			AdMob.displayInterstital();
		}

		
		/// <summary>
		/// The three Middle positions all map to Centered. Any value not listed, such as
		/// BottomRight, falls to the default BottomRight.
		/// </summary>
		private AdMobLocation AdMobLocationForBannerPosition(BannerPosition position)
		{
			AdMobLocation location = 0;

			switch (position)
			{
				case BannerPosition.TopLeft:
					location = AdMobLocation.TopLeft;
					break;
				case BannerPosition.TopCenter:
					location = AdMobLocation.TopCenter;
					break;
				case BannerPosition.TopRight:
					location = AdMobLocation.TopRight;
					break;
				case BannerPosition.MiddleLeft:
					location = AdMobLocation.Centered;
					break;
				case BannerPosition.MiddleCenter:
					location = AdMobLocation.Centered;
					break;
				case BannerPosition.MiddleRight:
					location = AdMobLocation.Centered;
					break;
				case BannerPosition.BottomLeft:
					location = AdMobLocation.BottomLeft;
					break;
				case BannerPosition.BottomCenter:
					location = AdMobLocation.BottomCenter;
					break;
				default:
					location = AdMobLocation.BottomRight;
					break;
			}

			return location;
		}

		/// <summary>
		/// Phone and Tablet map directly; Smart and any other value become SmartBanner.
		/// </summary>
		private AdMobBanner AdMobBannerForBannerType(BannerType type)
		{
			AdMobBanner banner = 0;

			switch (type)
			{
				case BannerType.Phone:
					banner = AdMobBanner.Phone;
					break;
				case BannerType.Tablet:
					banner = AdMobBanner.Tablet;
					break;
				default:
					banner = AdMobBanner.SmartBanner;
					break;
			}

			return banner;
		}
	}
}
