// The scenes the game loads by name, built as their scene files would hold them: objects, components, inspector values.
using System;
using TalroLor.Ads;
using TalroLor.Ads.Platforms;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void Register()
	{
		PlayerLoop.RegisterScene("Juggler", BuildJuggler);
		PlayerLoop.RegisterScene("Store", BuildStore);
		PlayerLoop.RegisterScene("Minigame", BuildMinigame);
	}

	// Builders shared by the scenes.

	public static GameObject Object(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static GameObject Object(string name, Transform parent, Vector3 localPosition)
	{
		var go = Object(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>A component with its inspector values set before the scene wakes it.</summary>
	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		var c = go.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		return Add<Text>(Object(name, parent), t => t.text = text);
	}

	public static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>The managers that survive loads; every scene holds them and only the first copy acts.</summary>
	static void Managers()
	{
		Add<CKStoreInitializer>(Object("StoreInitializer"), s =>
		{
			s.initialItemId = "first_game_item";
			s.defaultCurrencyId = "gold";
			s.initialCurrencyAmount = 100;
			s.initialEquippableItems = new[] { "character_balls", "balls_1", "clubs_1", "fire_1" };
			s.categoriesFile = "StoreCategories";
		});
		Add<CKStoreInAppPurchaseInitializer>(Object("InAppPurchaseInitializer"));
		// The networks' own setup: the reward AdColony names for its placement, the rewards Upsight content unlocks.
		AdColony.rewardNames["vz_free_goldpack"] = "free_goldpack";
		Upsight.placementRewards["GET_COINS"] = "video_free_goldpack";
		Upsight.placementRewards["MINIGAME_COMPLETED"] = "free_goldpack";
		var ads = Object("AdManager");
		Add<CKAdManager>(ads);
		Add<CKVunglePlatform>(Object("Vungle", ads.transform), p => { p.initializationPriorityValue = 4; p.rewardPriorityValue = 8; p.zonePriorityValue = 1; p.afterInitializationDelay = 1f; });
		Add<CKAdColonyPlatform>(Object("AdColony", ads.transform), p =>
		{
			p.initializationPriorityValue = 3; p.rewardPriorityValue = 10; p.afterInitializationDelay = 1f;
			p.rewardsKeys = new[] { "free_goldpack" };
			p.rewardKeyToAndroidPlacementId = new[] { "vz_free_goldpack" };
			p.rewardKeyToIOSPlacementId = new[] { "vz_free_goldpack_ios" };
		});
		Add<CKFlurryPlatform>(Object("Flurry", ads.transform), p => { p.initializationPriorityValue = 2; p.rewardPriorityValue = 6; p.zonePriorityValue = 5; });
		Add<CKUpsightPlatform>(Object("Upsight", ads.transform), p => { p.initializationPriorityValue = 1; p.rewardPriorityValue = 4; p.zonePriorityValue = 10; });
		Add<CKAdMobPlatform>(Object("AdMob", ads.transform), p => { p.initializationPriorityValue = 5; p.zonePriorityValue = 3; });
	}

	static Camera MainCamera(Vector3 position, bool orthographic)
	{
		var go = Object("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = position;
		return Add<Camera>(go, c => { c.orthographic = orthographic; c.orthographicSize = 5f; });
	}
}
