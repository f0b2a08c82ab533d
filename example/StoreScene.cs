// The Store scene: a canvas whose screens manager stacks the store's category and item screens.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds the store in a fixed order. The root categories screen must exist under Screens
	/// before the screens manager looks it up by name, and each tile gets its Image from Tile
	/// before its view reads it.
	/// </summary>
	static void BuildStore()
	{
		Managers();
		MainCamera(new Vector3(0, 0, -10), true);

		var canvas = UI("Canvas", null);
		var screens = UI("Screens", canvas.transform).GetComponent<RectTransform>();
		// Starts inactive. The same object becomes the screens manager's coins alert, through its
		// CKStoreCoinsAlert, and the video reward button's alert.
		var coinsAlert = Inactive(UI("CoinsAlert", canvas.transform));
		Add<CKStoreAlert>(coinsAlert);
		var coins = Add<CKStoreCoinsAlert>(coinsAlert, a => a.coinsText = Label("Coins", coinsAlert.transform, "50"));

		// Tiles and screens are prefabs the screens instantiate.
		var categoryTile = Tile("Category");
		Add<CKStoreScreenCategoryView>(categoryTile, v =>
		{
			// This is the Image that Tile added. Without it, GetComponent would return null here.
			v.itemImage = categoryTile.GetComponent<Image>();
			v.nameText = Label("Name", categoryTile.transform);
			v.lockPanel = UI("Lock", categoryTile.transform).GetComponent<RectTransform>();
		});
		var itemTile = Tile("Item");
		Add<CKStoreScreenItemView>(itemTile, v =>
		{
			v.itemImage = itemTile.GetComponent<Image>();
			v.iconImage = Add<Image>(UI("Icon", itemTile.transform));
			v.priceText = Label("Price", itemTile.transform);
			v.currencyIcon = new Sprite { name = "coin" };
			v.tickIcon = new Sprite { name = "tick" };
			v.inactiveTickIcon = new Sprite { name = "inactiveTick" };
			v.subnamePanel = UI("Subname", itemTile.transform).GetComponent<RectTransform>();
			// Uses subnamePanel as the parent, so the assignment on the previous line must come
			// first.
			v.subnameText = Label("Text", v.subnamePanel);
		});
		// Parented under Screens, so unlike the parentless copy made for subcategories it stays in
		// the scene, where the screens manager's Find("Store") looks for it.
		CategoriesScreen("Store", screens, "TIENDA", categoryTile);
		var itemsScreen = PlayerLoop.Prefab(UI("ItemsScreen", null));
		var noMoney = Inactive(UI("NoMoneyAlert", itemsScreen.transform));
		Add<CKStoreAlert>(noMoney);
		Label("Text", noMoney.transform, "Not enough gold");
		Add<CKItemsStoreScreen>(itemsScreen, s => { s.itemPrefab = itemTile.GetComponent<CKStoreScreenItem>(); s.noMoneyAlert = noMoney.transform; s.coinsScreenCategory = "_COINS"; });
		var scroll = UI("Scroll", itemsScreen.transform);
		Add<ScrollRect>(scroll);
		// The title and coins labels sit on the screen itself, but the grid goes inside the scroll
		// view. A categories screen instead holds its grid directly.
		Add<CKItemsStoreScreenView>(itemsScreen, v => v.rootPanel = ScreenParts(itemsScreen.transform, scroll.transform, out v.screenTitle, out v.coinsText));

		Add<CKScreensManager>(canvas, m =>
		{
			m.rootTransform = screens;
			// Transform.Find looks for a child at that path, so the Store screen must be a direct
			// child of Screens.
			m.initialScreen = screens.Find("Store").GetComponent<CKScreen>();
			m.exitScene = "Juggler";
			m.coinsAlert = coins;
		});
		Add<CKStoreScreenTypes>(canvas, t =>
		{
			// A second call with a null parent builds a separate prefab with its own title, coins
			// labels and grid.
			t.categoriesScreenPrefab = CategoriesScreen("CategoriesScreen", null, "", categoryTile);
			t.itemsScreenPrefab = itemsScreen.GetComponent<CKItemsStoreScreen>();
		});
		Add<CKTrackEnableEvent>(canvas, t => t.eventName = "STORE_OPENED");
		Add<CKTrackEnableDisableEvent>(canvas, t => t.eventName = "STORE_TIME");

		var gold = Label("Gold", canvas.transform);
		// The currency id matches the default currency that Managers gives the store initializer.
		Add<CKCurrencyBalanceLabel>(gold.gameObject, l => { l.currencyId = "gold"; l.currencyLabel = gold; });
		var clubs = UI("ClubsJugglers", canvas.transform);
		Label("Text", clubs.transform);
		Add<CKItemBalanceLabel>(clubs, l => { l.itemId = "character_clubs"; l.prefix = "x"; });
		var video = UI("VideoReward", canvas.transform);
		Add<Animator>(video);
		Add<Button>(video);
		Add<CKVideoRewardButton>(video, b => b.getCoinsAlert = coinsAlert);
		// GET_COINS is the same placement that Managers maps to a reward in Upsight's placement
		// rewards.
		Add<CKDisplayZoneAd>(UI("ZoneAd", canvas.transform), z => { z.zone = "GET_COINS"; z.afterTime = 3f; });
		Add<CKLoadSceneButton>(UI("Back", canvas.transform), b => b.sceneName = "Juggler");
	}

	// A categories screen: the scene's root one, or the prefab (parent null) for subcategories.
	static CKCategoriesStoreScreen CategoriesScreen(string name, Transform parent, string category, GameObject tile)
	{
		var go = UI(name, parent);
		// Only the parentless copy becomes a prefab. The scene's root screen stays a live object.
		if (parent == null) PlayerLoop.Prefab(go);
		var screen = Add<CKCategoriesStoreScreen>(go, s => { s.categoryName = category; s.categoryPrefab = tile.GetComponent<CKStoreScreenCategory>(); });
		Add<CKCategoriesStoreScreenView>(go, v => v.rootPanel = ScreenParts(go.transform, go.transform, out v.screenTitle, out v.coinsText));
		return screen;
	}

	static GameObject Tile(string name)
	{
		var go = PlayerLoop.Prefab(UI(name, null));
		Add<Image>(go);
		return go;
	}

	// A screen's title and gold labels, and the grid its tiles go in.
	static RectTransform ScreenParts(Transform screen, Transform gridParent, out Text title, out Text coins)
	{
		title = Label("Title", screen);
		coins = Label("Coins", screen);
		var grid = UI("Grid", gridParent);
		// Only the constraint is set, so the row count keeps GridLayoutGroup's default.
		Add<GridLayoutGroup>(grid, g => g.constraint = GridLayoutGroup.Constraint.FixedRowCount);
		return grid.GetComponent<RectTransform>();
	}

	// A UI object: its transform is a RectTransform.
	static GameObject UI(string name, Transform parent)
	{
		var go = new GameObject(name, typeof(RectTransform));
		// worldPositionStays is false, so the child keeps its local position, rotation and scale
		// instead of being moved to keep its world placement.
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}
}
