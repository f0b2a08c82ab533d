// CKAdManager and its five platforms, the video reward button, zone ads and tracking, played in the Store scene.
// Its managers: init order AdMob, Vungle (1 s), AdColony (1 s), Flurry, Upsight; rewards AdColony, Vungle, Flurry, Upsight;
// zones Upsight, Flurry, AdMob. The scene's zone ad shows "GET_COINS" after 3 s.
using System;
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using TalroLor.Ads;
using TalroLor.Ads.Platforms;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
	static CKAdManager Ads { get { return CKAdManager.Instance; } }
	static int Gold { get { return StoreInventory.GetItemBalance("gold"); } }

	/// <summary>The Store scene played until every platform is initialized.</summary>
	static void Store()
	{
		Play.Scene("Store");
		Play.Do("wait 2.5");
	}

	/// <summary>The manager's reward results from now on: "+reward" paid, "-reward" failed.</summary>
	static List<string> Results()
	{
		var results = new List<string>();
		Ads.unlockRewardSuccessEvent += r => results.Add("+" + r);
		Ads.unlockRewardFailEvent += r => results.Add("-" + r);
		return results;
	}

	[Fact]
	public void Store_shows_its_zone_ad_then_the_video_button_which_pays_50_gold_with_the_coins_alert()
	{
		Play.Scene("Store");
		Play.Do("wait 2.9");
		Assert.Equal(0, AdMob.interstitialsShown);
		Play.Do("wait 0.2");
		Assert.Equal(1, AdMob.interstitialsShown);
		Play.Do("wait 6.8");
		Assert.False(Play.Get<Button>("Canvas/VideoReward").interactable);
		Play.Do("wait 0.2");
		Assert.True(Play.Get<Button>("Canvas/VideoReward").interactable);
		Assert.False(Play.Get<Animator>("Canvas/VideoReward").GetBool("hidden"));
		Play.Do("press Canvas/VideoReward ShowVideoAd", "wait 1");
		Assert.Equal(150, Gold);
		Assert.True(Play.Find("Canvas/CoinsAlert").activeSelf);
		Play.NoExceptions();
	}

	[Fact]
	public void Store_tracks_its_opening_and_the_time_spent_in_it()
	{
		Func<string[]> events = () => FlurryAndroid.events.Select(e => e.name + (e.ended ? " end" : e.timed ? " start" : "")).ToArray();
		Play.Scene("Store");
		Assert.Equal(new[] { "STORE_OPENED", "STORE_TIME start" }, events());
		Play.Do("press Canvas/Back RequestLoadScene");
		Assert.Equal(new[] { "STORE_OPENED", "STORE_TIME start", "STORE_TIME end" }, events().Take(3));
		Play.NoExceptions();
	}

	[Fact]
	public void Reward_and_zone_platforms_are_tried_in_priority_order_and_the_first_ready_one_wins()
	{
		Store();
		// AdColony first; while its ad plays it is not ready, so Vungle, then Flurry. Upsight never offers rewards.
		Assert.True(Ads.DisplayAdForReward("free_goldpack"));
		Assert.Equal(new[] { "vz_free_goldpack" }, AdColony.shownZones);
		Assert.Equal(0, Vungle.adsPlayed);
		Assert.True(Ads.DisplayAdForReward("free_goldpack"));
		Assert.Equal(1, Vungle.adsPlayed);
		Assert.Empty(FlurryAndroid.shownSpaces);
		Assert.True(Ads.DisplayAdForReward("free_goldpack"));
		Assert.Equal(new[] { "reward" }, FlurryAndroid.shownSpaces);
		// Zones: only AdMob's prefetched interstitial is ready.
		Ads.DisplayZoneAd("MINIGAME_COMPLETED");
		Assert.Equal(1, AdMob.interstitialsShown);
		// A fetch asks Upsight first: ready, it wins over AdMob's reloaded interstitial.
		Ads.FetchZoneAd("MINIGAME_COMPLETED");
		Ads.DisplayZoneAd("MINIGAME_COMPLETED");
		Assert.Equal(new[] { "MINIGAME_COMPLETED" }, Upsight.shownPlacements);
		// Upsight has none: Flurry is asked only after fetchZoneDelay (5 s), then wins over AdMob.
		Upsight.adsAvailable = false;
		Ads.FetchZoneAd("ZONE");
		Play.Do("wait 4.9");
		Ads.DisplayZoneAd("ZONE");
		Assert.Equal(3, AdMob.interstitialsShown); // the scene's zone ad at 3 s was the second
		Play.Do("wait 0.2");
		Ads.DisplayZoneAd("ZONE");
		Assert.Equal(new[] { "reward", "ZONE" }, FlurryAndroid.shownSpaces);
		Assert.Equal(3, AdMob.interstitialsShown);
		Play.NoExceptions();
	}

	[Fact]
	public void Platforms_initialize_in_their_priority_order_each_after_the_delay_of_the_one_before()
	{
		Play.Scene("Store");
		var platforms = Play.Find("AdManager").GetComponentsInChildren<CKAdPlatform>();
		var at = new Dictionary<string, float>();
		for (int frame = 0; frame < 180; frame++, PlayerLoop.Frame())
			foreach (var p in platforms.Where(p => p.initialized && !at.ContainsKey(p.name)))
				at[p.name] = Time.time;
		var order = at.OrderBy(kv => kv.Value).ToArray();
		Assert.Equal(new[] { "AdMob", "Vungle", "AdColony", "Flurry", "Upsight" }, order.Select(kv => kv.Key));
		float[] delays = { 0f, 1f, 1f, 0f }; // a wait of 0 is the next frame
		for (int i = 1; i < order.Length; i++)
			Assert.InRange(order[i].Value - order[i - 1].Value, Math.Max(0.01f, delays[i - 1] - 0.001f), delays[i - 1] + 0.02f);
	}

	[Fact]
	public void A_banner_shows_and_hides_and_none_shows_after_DisableAdsForever_even_from_a_new_manager()
	{
		Store();
		Ads.DisplayBanner();
		Assert.True(AdMob.bannerShown);
		Ads.HideBanner();
		Assert.False(AdMob.bannerShown);
		Ads.DisplayBanner();
		Ads.DisableAdsForever();
		Assert.False(AdMob.bannerShown);
		Ads.DisplayBanner();
		Play.Do("wait 1");
		Assert.Equal(2, AdMob.bannersCreated);
		Assert.Equal(0, AdMob.interstitialsShown); // the scene's zone ad at 3 s showed nothing
		// The next launch: a new manager reads the setting back.
		var first = Ads;
		UnityEngine.Object.Destroy(Play.Find("AdManager"));
		Application.LoadLevel("Store");
		Play.Do("wait 3.5");
		Assert.NotSame(first, Ads);
		Ads.DisplayBanner();
		Assert.Equal(2, AdMob.bannersCreated);
		Assert.Equal(0, AdMob.interstitialsShown);
		Play.NoExceptions();
	}

	[Fact]
	public void AdMob_maps_every_banner_position_and_type_as_its_switch_says()
	{
		Store();
		var locations = Enum.GetValues(typeof(BannerPosition)).Cast<BannerPosition>()
			.Select(p => { Ads.DisplayBanner(p, BannerType.Smart); return AdMob.bannerLocation.ToString(); });
		Assert.Equal("TopLeft TopCenter TopRight Centered Centered Centered BottomLeft BottomCenter BottomRight", string.Join(" ", locations));
		var types = Enum.GetValues(typeof(BannerType)).Cast<BannerType>()
			.Select(t => { Ads.DisplayBanner(BannerPosition.TopLeft, t); return AdMob.bannerType.ToString(); });
		Assert.Equal("Phone Tablet SmartBanner", string.Join(" ", types));
	}

	[Fact]
	public void The_video_button_pays_once_when_Vungle_was_watched_past_85_percent_and_nothing_otherwise()
	{
		Play.Scene("Store");
		AdColony.adsAvailable = false;
		Vungle.watchedShare = 0.85;
		Play.Do("wait 10.1", "press Canvas/VideoReward ShowVideoAd", "wait 1");
		Assert.Equal(100, Gold);
		Assert.False(Play.Find("Canvas/CoinsAlert").activeSelf);
		Vungle.watchedShare = 0.86;
		Play.Do("press Canvas/VideoReward ShowVideoAd", "wait 1");
		Assert.Equal(150, Gold);
		Assert.True(Play.Find("Canvas/CoinsAlert").activeSelf);
		// Another rewarded video finishing later pays the button nothing more.
		Assert.True(Ads.DisplayAdForReward("free_goldpack"));
		Play.Do("wait 1");
		Assert.Equal(150, Gold);
		// Two taps before the result: the video pays once.
		Play.Do("press Canvas/VideoReward ShowVideoAd", "press Canvas/VideoReward ShowVideoAd", "wait 1");
		Assert.Equal(200, Gold);
		Play.NoExceptions();
	}

	[Fact]
	public void A_Flurry_completion_pays_the_reward_it_was_shown_for_once()
	{
		Store();
		var results = Results();
		var flurry = Play.Get<CKFlurryPlatform>("AdManager/Flurry");
		Assert.True(flurry.DisplayAdForReward("free_goldpack"));
		Assert.True(flurry.CanDisplayAdForReward("other")); // asked while the video plays
		Play.Do("wait 1");
		Assert.Equal(new[] { "+free_goldpack" }, results);
		Ads.DisplayZoneAd("reward"); // Flurry's reward space again, nothing asked
		Play.Do("wait 1");
		Assert.Equal(new[] { "reward", "reward" }, FlurryAndroid.shownSpaces);
		Assert.Equal(new[] { "+free_goldpack" }, results);
	}

	[Fact]
	public void An_Upsight_reward_named_video_x_asks_an_ad_for_x_and_any_other_is_paid()
	{
		Store();
		var results = Results();
		var asked = new List<string>();
		Play.Get<CKUpsightPlatform>("AdManager/Upsight").showAdForRewardEvent += asked.Add;
		Ads.FetchZoneAd("GET_COINS"); // its content unlocks "video_free_goldpack"
		Ads.DisplayZoneAd("GET_COINS");
		Play.Do("wait 1");
		Assert.Equal(new[] { "free_goldpack" }, asked);
		Assert.Empty(results);
		Ads.FetchZoneAd("MINIGAME_COMPLETED"); // its content unlocks "free_goldpack"
		Ads.DisplayZoneAd("MINIGAME_COMPLETED");
		Play.Do("wait 1");
		Assert.Equal(new[] { "+free_goldpack" }, results);
	}

	[Fact]
	public void AdColony_shows_the_placement_of_the_reward_key_and_pays_the_reward_the_network_names()
	{
		Store();
		var results = Results();
		var colony = Play.Get<CKAdColonyPlatform>("AdManager/AdColony");
		Assert.True(colony.CanDisplayAdForReward("free_goldpack"));
		Assert.True(colony.DisplayAdForReward("free_goldpack"));
		Assert.Equal(new[] { "vz_free_goldpack" }, AdColony.shownZones);
		Play.Do("wait 1");
		Assert.Equal(new[] { "+free_goldpack" }, results);
	}
}
