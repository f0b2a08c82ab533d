// The store and the rules it rests on, played on the example's Store scene.
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
	const string Root = "Canvas/Screens/Store";

	/// <summary>
	/// FindObjectOfType returns null when no screen of that type is shown, and a later test relies
	/// on that to show no items screen opened.
	/// </summary>
	static CKCategoriesStoreScreen Categories() { return Object.FindObjectOfType<CKCategoriesStoreScreen>(); }
	static CKItemsStoreScreen Items() { return Object.FindObjectOfType<CKItemsStoreScreen>(); }
	/// <summary>
	/// List.Find returns null when no tile on the items screen sells that id.
	/// </summary>
	static CKStoreScreenItem Tile(string id) { return Items().items.Find(i => i.purchasableVirtualItem.ItemId == id); }
	/// <summary>
	/// The label shows either a price or a state such as "Equipped", "Owned" or "Buy".
	/// </summary>
	static string Price(string id) { return Tile(id).GetComponent<CKStoreScreenItemView>().priceText.text; }
	static bool Equipped(string id) { return StoreInventory.IsVirtualGoodEquipped(id); }
	static int Balance(string id) { return StoreInventory.GetItemBalance(id); }

	// Taps the tile of a category on the categories screen shown, as its button does.
	static void Open(params string[] names)
	{
		// Each name is looked up on whatever categories screen is current at that moment, so a run
		// of names walks down nested screens. The frame after each tap lets the next screen appear
		// before the following lookup.
		foreach (var name in names)
		{
			Categories().categories.Find(c => c.categoryInfo.name == name).RequestSelect();
			PlayerLoop.Frame();
		}
	}

	static void Tap(string id)
	{
		Tile(id).RequestPurchase();
		// The frame lets the balance, equip state and labels catch up with the purchase.
		PlayerLoop.Frame();
	}

	[Fact]
	public void Store_start_gives_the_starting_gold_and_equips_the_starting_goods()
	{
		Play.Scene("Store");
		Assert.Equal("TIENDA", CKStoreCategories.FirstCategory.name);
		// A fresh start holds the first-game marker, 100 gold and one of each starting good, and
		// each of those goods is equipped.
		Assert.Equal(1, Balance("first_game_item"));
		Assert.Equal(100, Balance("gold"));
		foreach (var id in new[] { "character_balls", "balls_1", "clubs_1", "fire_1" })
			Assert.True(Balance(id) == 1 && Equipped(id), id);
		Play.NoExceptions();
	}

	[Fact]
	public void The_root_screen_shows_a_tile_per_category_and_opens_the_screen_each_asks_for()
	{
		Play.Scene("Store");
		var screen = Play.Find(Root);
		Assert.Equal("Store", Play.Get<Text>(Root + "/Title").text);
		var tiles = Play.Find(Root + "/Grid").GetComponentsInChildren<CKStoreScreenCategoryView>();
		Assert.Equal(new[] { "Characters", "Balls", "Clubs", "Fire", "Clothes", "Coins" }, tiles.Select(t => t.nameText.text));
		// Only the Clubs and Fire tiles show a lock.
		Assert.Equal(new[] { false, false, true, true, false, false }, tiles.Select(t => t.lockPanel.gameObject.activeSelf));
		var grid = Play.Get<GridLayoutGroup>(Root + "/Grid");
		Assert.Equal(new Vector2(300, 300), grid.cellSize);
		Assert.Equal(2, grid.constraintCount);
		Assert.Equal(TextAnchor.MiddleCenter, grid.childAlignment);

		// The suffix #5 picks the sixth tile clone, which is Clothes in the order checked above.
		Play.Do("press " + Root + "/Grid/Category(Clone)#5 RequestSelect");
		Assert.False(screen.activeSelf);
		Assert.Equal("Clothes", Play.Get<Text>("Canvas/Screens/CategoriesScreen(Clone)/Title").text);
		Assert.Equal(3, Categories().categories.Count);
		Open("_CLOTHES_BALLS", "_CLOTHES_BALLS_SHIRTS");
		Assert.Equal("Shirts", Play.Get<Text>("Canvas/Screens/ItemsScreen(Clone)/Title").text);
		Play.NoExceptions();
	}

	[Fact]
	public void An_items_screen_prices_its_goods_and_buying_with_gold_takes_the_price_and_equips()
	{
		Play.Scene("Store");
		Open("_BALLS");
		// Going by the "100" shown for it, balls_3 costs all of the starting gold: 100 − 100 = 0.
		Assert.Equal(6, Items().items.Count);
		Assert.Equal(new[] { "Equipped", "150", "100", "300", "400", "600" }, Items().items.Select(i => Price(i.purchasableVirtualItem.ItemId)));
		Assert.Equal(TextAnchor.UpperCenter, Play.Get<GridLayoutGroup>("Canvas/Screens/ItemsScreen(Clone)/Scroll/Grid").childAlignment);

		Tap("balls_3");
		Assert.Equal(0, Balance("gold"));
		Assert.True(Equipped("balls_3"));
		Assert.Equal("Equipped", Price("balls_3"));
		// Buying balls_3 equips it in place of balls_1, which is now only "Owned".
		Assert.Equal("Owned", Price("balls_1"));
		Assert.Equal("0", Play.Get<Text>("Canvas/Screens/ItemsScreen(Clone)/Coins").text);
		Play.NoExceptions();
	}

	[Fact]
	public void The_screen_stack_pushes_hides_pops_and_leaves_the_scene_from_its_last_screen()
	{
		Play.Scene("Store");
		var store = Play.Find(Root);
		Assert.True(store.activeSelf);
		// A second screen is added under Screens while the scene runs, and showing it hides the
		// store screen.
		Scenes.Add<CKScreen>(Scenes.Object("Second", Play.Find("Canvas/Screens").transform));
		Play.Do("wait 0.1", "press Canvas/Screens/Second RequestShow");
		Assert.False(store.activeSelf);

		var alert = Play.Find("Canvas/CoinsAlert");
		alert.SetActive(true);
		// One Escape both closes the open alert and pops the added screen, which is destroyed, so
		// looking it up afterwards throws.
		Play.Do("key Escape");
		Assert.False(alert.activeSelf);
		Assert.True(store.activeSelf);
		Assert.Throws<System.ArgumentException>(() => Play.Find("Canvas/Screens/Second"));

		// Escape on the last screen in the stack leaves for the Juggler scene.
		Play.Do("key Escape");
		Assert.Equal("Juggler", Application.loadedLevelName);
		Play.NoExceptions();
	}

	[Fact]
	public void Balance_labels_follow_their_own_item()
	{
		Play.Scene("Store");
		var gold = Play.Get<Text>("Canvas/Gold");
		var clubs = Play.Get<Text>("Canvas/ClubsJugglers/Text");
		Assert.Equal("100", gold.text);
		// The clubs label shows "x" followed by the balance of character_clubs, and giving any
		// other item leaves it and the gold label unchanged.
		Assert.Equal("x0", clubs.text);
		StoreInventory.GiveItem("character_fire", 1);
		StoreInventory.GiveItem("video", 3);
		Assert.Equal("x0", clubs.text);
		Assert.Equal("100", gold.text);
		StoreInventory.GiveItem("character_clubs", 1);
		Assert.Equal("x1", clubs.text);
		Play.NoExceptions();
	}

	[Fact]
	public void Looks_from_the_store_follow_the_equipped_goods()
	{
		Play.Scene("Store");
		StoreInventory.GiveItem("balls_3", 1);
		// balls_3 becomes the equipped ball good, replacing balls_1.
		StoreInventory.EquipVirtualGood("balls_3");
		Material plain = new Material("plain"), red = new Material("red");
		System.Func<string, GameObject> prefab = name => PlayerLoop.Prefab(Scenes.Object(name));
		// Fire prefabs get a particle system and a box collider, which the flame check below
		// needs.
		System.Func<string, GameObject> fire = name => { var p = prefab(name); p.AddComponent<ParticleSystem>(); p.AddComponent<BoxCollider>(); return p; };

		var sparks = Scenes.Object("Sparks");
		var sparksRenderer = Scenes.Add<ParticleSystemRenderer>(sparks);
		Scenes.Add<ParticleSystem>(sparks);
		// Only balls_1 is paired with red and balls_3 is the one equipped, so the sparks keep the
		// plain default.
		Scenes.Add<CKParticleMaterialFromStore>(sparks, c => { c.defaultMaterial = plain; c.materials = new[] { new CKParticleMaterialFromStore.MaterialItemIDPair { material = red, itemId = "balls_1" } }; });
		// Only the prefab of the equipped good is spawned, so just one Ball3 clone appears under
		// the balls object.
		var balls = Scenes.Add<JUGJugglerBallModel>(Scenes.Object("Balls"), c => { c.itemIds = new[] { "balls_1", "balls_3" }; c.itemPrefabs = new[] { prefab("Ball1").transform, prefab("Ball3").transform }; });
		var hand = Scenes.Object("Hand");
		Scenes.Add<JUGJugglerClubModel>(Scenes.Object("Clubs"), c => { c.clubPosition = hand.transform; c.itemIds = new[] { "clubs_1", "clubs_2" }; c.itemPrefabs = new[] { prefab("Club1").transform, prefab("Club2").transform }; });
		var trail = Scenes.Object("Trail");
		// This list has only balls_3, and since balls_3 is equipped its trail prefab is spawned.
		Scenes.Add<JUGJugglerBallParticle>(trail, c => { c.itemIds = new[] { "balls_3" }; c.itemPrefabs = new[] { prefab("Trail3").transform }; });
		var mouth = Scenes.Object("Mouth");
		var juggler = Scenes.Add<JUGJuggler03Fire>(Scenes.Object("Juggler03"), c =>
		{
			c.firePosition = mouth.transform;
			c.defaultParticlePrefab = fire("Flame").GetComponent<ParticleSystem>();
			// fire_1 is equipped from the start, so Flame1 is spawned at the mouth, idle and with
			// its collider off until ActivateFire.
			c.particlesPrefabs = new[] { new JUGJuggler03Fire.ParticleItemIDPair { particlePrefab = fire("Flame1").GetComponent<ParticleSystem>(), itemId = "fire_1" } };
		});
		var target = Scenes.Object("FireBall");
		var targetTrail = Scenes.Add<TrailRenderer>(target, t => t.enabled = false);
		var targetParticles = Scenes.Add<ParticleSystem>(target);
		Scenes.Add<JUGJuggler03FireBallsTarget>(target, c => { c.defaultMaterial = plain; c.materials = new[] { new JUGJuggler03FireBallsTarget.MaterialItemIDPair { material = red, itemId = "fire_1" } }; });

		// The target follows this static flag: it plays and shows its red trail while fire is on,
		// and stops on the next frame once the flag is cleared.
		JUGJuggler03FireBallsTarget.EnableFire = true;
		PlayerLoop.Run(1.1f);
		Assert.Same(plain, sparksRenderer.material);
		Assert.Equal("Ball3(Clone)", balls.transform.GetChild(0).name);
		Assert.Equal(1, balls.transform.childCount);
		Assert.Equal("Club1(Clone)", hand.transform.GetChild(0).name);
		Assert.Equal("Trail3(Clone)", trail.transform.GetChild(0).name);
		var flame = mouth.transform.GetChild(0);
		Assert.Equal("Flame1(Clone)", flame.name);
		Assert.False(flame.GetComponent<ParticleSystem>().isPlaying || flame.GetComponent<Collider>().enabled);
		juggler.ActivateFire();
		Assert.True(flame.GetComponent<ParticleSystem>().isPlaying);
		Assert.Same(red, targetTrail.material);
		Assert.True(targetParticles.isPlaying && targetTrail.enabled);
		JUGJuggler03FireBallsTarget.EnableFire = false;
		PlayerLoop.Frame();
		Assert.False(targetParticles.isPlaying || targetTrail.enabled);

		// Clothes bought with gold dress the balls juggler of the Juggler scene.
		StoreInventory.GiveItem("gold", 400);
		Open("_CLOTHES", "_CLOTHES_BALLS", "_CLOTHES_BALLS_SHIRTS");
		Tap("clothes_balls_shirt_6");
		Play.Do("key Escape");
		Open("_CLOTHES_BALLS_OTHERS");
		Tap("clothes_balls_access_4");
		Assert.Equal(0, Balance("gold"));
		// Back in the Juggler scene, the shirt's material is named after the equipped shirt, the
		// trousers keep "default", and only the equipped accessory's renderer is on.
		Play.Do("press Canvas/Back RequestLoadScene", "wait 0.5");
		Assert.Equal("clothes_balls_shirt_6", Play.Get<Renderer>("Juggler01/Shirt").material.name);
		Assert.Equal("default", Play.Get<Renderer>("Juggler01/Trousers").material.name);
		Assert.True(Play.Get<Renderer>("Juggler01/clothes_balls_access_4").enabled);
		Assert.False(Play.Get<Renderer>("Juggler01/clothes_balls_access_1").enabled);
		Play.NoExceptions();
	}

	[Fact]
	public void Billing_runs_while_the_in_app_purchase_initializer_exists()
	{
		Play.Scene("Store");
		Assert.True(SoomlaStore.IabServiceStarted);
		// Billing stops on the frame after the initializer's object is destroyed.
		Object.Destroy(Play.Find("InAppPurchaseInitializer"));
		PlayerLoop.Frame();
		Assert.False(SoomlaStore.IabServiceStarted);
		Play.NoExceptions();
	}

	[Fact]
	public void A_short_balance_shows_the_no_money_alert_and_takes_nothing()
	{
		Play.Scene("Store");
		Open("_BALLS");
		var alert = Play.Find("Canvas/Screens/ItemsScreen(Clone)/NoMoneyAlert");
		// balls_2 costs 150, more than the 100 held, so the alert appears and neither gold nor
		// goods change.
		Tap("balls_2");
		Assert.True(alert.activeSelf);
		Assert.Equal(100, Balance("gold"));
		Assert.Equal(0, Balance("balls_2"));
		Assert.Equal("150", Price("balls_2"));

		// Asking for more coins hides the alert and turns the items screen into the Coins list.
		Play.Do("press Canvas/Screens/ItemsScreen(Clone) RequestGetMoreCoins");
		Assert.False(alert.activeSelf);
		Assert.Equal("Coins", Items().GetComponent<CKItemsStoreScreenView>().screenTitle.text);
		Play.NoExceptions();
	}

	[Fact]
	public void A_locked_category_opens_only_once_its_required_item_is_owned()
	{
		Play.Scene("Store");
		// Clubs is locked, so the tap leaves the root screen up and opens no items screen.
		Open("_CLUBS");
		Assert.True(Play.Find(Root).activeSelf);
		Assert.Null(Items());

		// Owning character_clubs is enough to unlock Clubs.
		StoreInventory.GiveItem("character_clubs", 1);
		Open("_CLUBS");
		Assert.False(Play.Find(Root).activeSelf);
		Assert.Equal("Clubs", Items().GetComponent<CKItemsStoreScreenView>().screenTitle.text);
		Play.NoExceptions();
	}

	[Fact]
	public void Equipping_a_good_unequips_the_others_of_its_category_only()
	{
		Play.Scene("Store");
		StoreInventory.GiveItem("balls_4", 1);
		Open("_BALLS");
		Assert.Equal("Owned", Price("balls_4"));
		// balls_4 is already owned, so tapping it equips it. Only balls_1, from the same category,
		// is unequipped.
		Tap("balls_4");
		Assert.True(Equipped("balls_4"));
		Assert.False(Equipped("balls_1"));
		Assert.Equal("Equipped", Price("balls_4"));
		Assert.Equal("Owned", Price("balls_1"));
		Assert.True(Equipped("character_balls") && Equipped("clubs_1") && Equipped("fire_1"));
		Play.NoExceptions();
	}

	[Fact]
	public void Tapping_an_equipped_Unequipable_good_unequips_it_and_other_equipped_goods_stay()
	{
		Play.Scene("Store");
		foreach (var id in new[] { "clothes_balls_skin_1", "clothes_balls_access_1" })
		{
			StoreInventory.GiveItem(id, 1);
			StoreInventory.EquipVirtualGood(id);
		}
		Open("_CLOTHES", "_CLOTHES_BALLS", "_CLOTHES_BALLS_OTHERS");
		// Tapping skin_1 while it is equipped unequips it, and tapping it again equips it. Tapping
		// access_1 while equipped leaves it equipped.
		Tap("clothes_balls_skin_1");
		Assert.False(Equipped("clothes_balls_skin_1"));
		Assert.Equal("Owned", Price("clothes_balls_skin_1"));
		Tap("clothes_balls_skin_1");
		Assert.True(Equipped("clothes_balls_skin_1"));
		Tap("clothes_balls_access_1");
		Assert.True(Equipped("clothes_balls_access_1"));
		Assert.Equal("Equipped", Price("clothes_balls_access_1"));
		Play.NoExceptions();
	}

	[Fact]
	public void A_market_priced_pack_goes_to_billing_and_gives_nothing_unpaid()
	{
		Play.Scene("Store");
		Open("_COINS");
		Assert.Equal("Buy", Price("tier1_goldpack"));
		// A market-priced pack only sends its product id to billing. With no paid answer it gives
		// no gold, shows no alert and leaves ads enabled.
		Tap("tier1_goldpack");
		Assert.Contains(CKStoreAssets.TIER1_GOLDPACK_PRODUCT_ID, SoomlaStore.MarketPurchasesAsked);
		Assert.Equal(100, Balance("gold"));
		Assert.False(Play.Find("Canvas/CoinsAlert").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt(TalroLor.Ads.CKAdManager.DISABLE_ADS_KEY));
		Play.NoExceptions();
	}

	[Fact]
	public void A_paid_gold_pack_gives_its_gold_with_the_coins_alert_and_turns_ads_off_for_good()
	{
		Play.Scene("Store");
		Play.Do("wait 2.5"); // every ad platform initialized
		var ads = TalroLor.Ads.CKAdManager.Instance;
		ads.DisplayBanner();
		Assert.True(AdMob.bannerShown);
		// Billing now answers as paid, so the pack adds 300 to the 100 held and the alert shows
		// 300.
		SoomlaStore.BillingAnswersPaid = true;
		Open("_COINS");
		Tap("tier1_goldpack");
		Assert.Equal("400", Play.Get<Text>("Canvas/Gold").text);
		Assert.True(Play.Find("Canvas/CoinsAlert").activeSelf);
		Assert.Equal("300", Play.Get<Text>("Canvas/CoinsAlert/Coins").text);
		Assert.Equal(1, PlayerPrefs.GetInt(TalroLor.Ads.CKAdManager.DISABLE_ADS_KEY));
		// Paying sets the disable-ads key to 1 and hides the banner. Later banner and zone-ad
		// requests neither create a second banner nor show an interstitial.
		Assert.False(AdMob.bannerShown);
		ads.DisplayBanner();
		ads.DisplayZoneAd("GET_COINS");
		Play.Do("wait 1"); // the scene's own zone ad asks at 3 s
		Assert.Equal(1, AdMob.bannersCreated);
		Assert.Equal(0, AdMob.interstitialsShown);
		Play.NoExceptions();
	}

	[Fact]
	public void The_video_priced_pack_is_listed_only_while_a_rewarded_ad_can_show_and_pays_once_per_watched_ad()
	{
		Play.Scene("Store");
		// With no platform offering a rewarded ad, the video pack is left out and only the three
		// tier packs are listed.
		AdColony.adsAvailable = Vungle.adsAvailable = FlurryAndroid.adsAvailable = false;
		Play.Do("wait 2.5"); // every ad platform initialized, none with a rewarded ad
		Open("_COINS");
		Assert.Equal(new[] { "tier1_goldpack", "tier2_goldpack", "tier3_goldpack" }, Items().items.Select(i => i.purchasableVirtualItem.ItemId));

		Vungle.adsAvailable = true;
		Vungle.watchedShare = 0.5;
		// The list is built when the screen opens, so the test leaves Coins and opens it again to
		// see the video pack.
		Play.Do("key Escape");
		Open("_COINS");
		Assert.NotNull(Tile("free_goldpack"));
		var alert = Play.Find("Canvas/CoinsAlert");
		Tap("free_goldpack");
		// An ad watched for a share of 0.5 is counted as played but pays nothing.
		Play.Do("wait 1");
		Assert.Equal(1, Vungle.adsPlayed);
		Assert.Equal(100, Balance("gold"));
		Assert.False(alert.activeSelf);

		Vungle.watchedShare = 1;
		Tap("free_goldpack");
		// A fully watched ad pays only once it ends, within the 1 s wait: 100 + 50 = 150.
		Assert.Equal(100, Balance("gold"));
		Play.Do("wait 1");
		Assert.Equal(2, Vungle.adsPlayed);
		Assert.Equal(150, Balance("gold"));
		Assert.True(alert.activeSelf);
		Play.NoExceptions();
	}

	[Fact]
	public void The_initializer_gives_the_starting_items_on_the_first_run_only()
	{
		Play.Scene("Store");
		Open("_BALLS");
		// Buying balls_3 uses up all the gold, and unequipping character_balls leaves a state that
		// a second run of the starting grant would undo.
		Tap("balls_3");
		StoreInventory.UnEquipVirtualGood("character_balls");
		Play.Do("press Canvas/Back RequestLoadScene", "wait 0.1");
		Assert.Equal("Juggler", Application.loadedLevelName);
		// The initializer logs its start exactly once, even though the scene changed to Juggler.
		Assert.Single(Debug.lines, l => l.StartsWith("CK: Store initialized"));
		Assert.Equal(0, Balance("gold"));

		// A new launch: the engine starts again, the store keeps its balances.
		PlayerLoop.Reset();
		CKStoreInitializer.initialized = false;
		Host.Start("Store");
		Assert.Equal(0, Balance("gold"));
		Assert.True(Equipped("balls_3"));
		Assert.False(Equipped("balls_1") || Equipped("character_balls"));
		Play.NoExceptions();
	}
}
