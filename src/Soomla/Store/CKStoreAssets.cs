/*
 * Supplies the game's whole store catalogue through the IStoreAssets interface: two virtual
 * currencies, four gold packs, 67 goods and 18 categories. Every entry is built once as a static
 * field, keyed by a string ID constant. Each Get method wraps those shared static objects in a new
 * array, so repeated calls give new arrays that hold the same instances. Every good is priced in
 * gold through PurchaseWithVirtualItem. Gold itself comes from one pack paid for with the video
 * currency and three packs bought through the platform market. Each good ID belongs to exactly one
 * category, so adding a good means adding it to GetGoods and to one category list.
 */
using System.Collections.Generic;
using Soomla;

namespace Soomla.Store
{
	/// <summary>
	/// Each static field initializer uses only const ID strings and newly built objects, never
	/// another static field, so the order of the declarations below does not affect initialization.
	/// A new entry that read another static field declared after it would see null at that point.
	/// The Get methods run only after static initialization has finished, so the fields they return
	/// are already set.
	/// </summary>
	public class CKStoreAssets : IStoreAssets
	{
		/// <summary>
		/// Returns the constant 1 on every call. Editing the item lists below does not change this
		/// value by itself.
		/// </summary>
		public int GetVersion ()
		{
			return 1;
		}

		/// <summary>
		/// Lists the two currencies in a new array. GOLD_CURRENCY is what every good and every gold
		/// pack is counted in. VIDEO_CURRENCY is used only as the price of FREE_GOLDPACK.
		/// </summary>
		public VirtualCurrency[] GetCurrencies ()
		{
			return new VirtualCurrency[] {
				GOLD_CURRENCY,
				VIDEO_CURRENCY
			};
		}

		/// <summary>
		/// Returns all 67 goods: the one lifetime item, then the three characters, the 18 props,
		/// and the clothes grouped by character. An entry declared as a static field but left out
		/// of this array is not part of the catalogue returned here, even if a category lists its
		/// ID. The array order has no effect on prices or on category membership.
		/// </summary>
		public VirtualGood[] GetGoods ()
		{
			return new VirtualGood[] {
				FIRST_GAME_ITEM,
				CHARACTER_BALLS,
				CHARACTER_CLUBS,
				CHARACTER_FIRE,
				BALLS_1,
				BALLS_2,
				BALLS_3,
				BALLS_4,
				BALLS_5,
				BALLS_6,
				CLUBS_1,
				CLUBS_2,
				CLUBS_3,
				CLUBS_4,
				CLUBS_5,
				CLUBS_6,
				FIRE_1,
				FIRE_2,
				FIRE_3,
				FIRE_4,
				FIRE_5,
				FIRE_6,
				BALLS_SHIRT_1,
				BALLS_SHIRT_2,
				BALLS_SHIRT_3,
				BALLS_SHIRT_4,
				BALLS_SHIRT_5,
				BALLS_SHIRT_6,
				BALLS_TROUSER_1,
				BALLS_TROUSER_2,
				BALLS_TROUSER_3,
				BALLS_TROUSER_4,
				BALLS_SKIN_1,
				BALLS_SKIN_2,
				BALLS_SKIN_3,
				BALLS_ACCESS_1,
				BALLS_ACCESS_2,
				BALLS_ACCESS_3,
				BALLS_ACCESS_4,
				CLUBS_SHIRT_1,
				CLUBS_SHIRT_2,
				CLUBS_SHIRT_3,
				CLUBS_SHIRT_4,
				CLUBS_SHIRT_5,
				CLUBS_TROUSER_1,
				CLUBS_TROUSER_2,
				CLUBS_TROUSER_3,
				CLUBS_TROUSER_4,
				CLUBS_TROUSER_5,
				CLUBS_OTHER_1,
				CLUBS_OTHER_2,
				CLUBS_OTHER_3,
				CLUBS_OTHER_4,
				FIRE_SHIRT_1,
				FIRE_SHIRT_2,
				FIRE_SHIRT_3,
				FIRE_SHIRT_4,
				FIRE_SHIRT_5,
				FIRE_SHIRT_6,
				FIRE_TROUSER_1,
				FIRE_TROUSER_2,
				FIRE_TROUSER_3,
				FIRE_TROUSER_4,
				FIRE_ACCESS_1,
				FIRE_SKIN_1,
				FIRE_SKIN_2,
				FIRE_SHOES_1
			};
		}

		/// <summary>
		/// Returns the four gold packs. Each pack adds its fixed amount to GOLD_CURRENCY_ITEM_ID.
		/// FREE_GOLDPACK is paid for with video currency, and the three tiered packs are paid
		/// through the market.
		/// </summary>
		public VirtualCurrencyPack[] GetCurrencyPacks ()
		{
			return new VirtualCurrencyPack[] {
				FREE_GOLDPACK,
				TIER1_GOLDPACK,
				TIER2_GOLDPACK,
				TIER3_GOLDPACK
			};
		}

		/// <summary>
		/// Returns the 18 categories in groups: general and characters, then the clothes for Balls,
		/// Clubs and Fire, then the three prop categories, and gold last. Their item lists together
		/// cover all 67 good IDs once each, plus the four pack IDs held by GOLD_CATEGORY.
		/// </summary>
		public VirtualCategory[] GetCategories ()
		{
			return new VirtualCategory[] {
				GENERAL_CATEGORY,
				CHARACTERS_CATEGORY,
				
				BALLS_SHIRT_CATEGORY,
				BALLS_TROUSER_CATEGORY,
				BALLS_SKIN_CATEGORY,
				BALLS_ACCESS_CATEGORY,
				
				CLUBS_SHIRT_CATEGORY,
				CLUBS_TROUSER_CATEGORY,
				CLUBS_OTHER_CATEGORY,

				FIRE_SHIRT_CATEGORY,
				FIRE_TROUSER_CATEGORY,
				FIRE_ACCESS_CATEGORY,
				FIRE_SKIN_CATEGORY,
				FIRE_SHOES_CATEGORY,

				BALLS_CATEGORY,
				CLUBS_CATEGORY,
				FIRE_CATEGORY,
				GOLD_CATEGORY
			};
		}

		/** Item IDs **/

		public const string GOLD_CURRENCY_ITEM_ID = "gold";
		/// <summary>
		/// Item ID of the second currency. It is referenced only by the price of FREE_GOLDPACK,
		/// which costs one unit of it.
		/// </summary>
		public const string VIDEO_CURRENCY_ITEM_ID = "video";
		
		// general item ids
		public const string CHARACTER_BALLS_ITEM_ID = "character_balls";
		/// <summary>
		/// The three character IDs are the item IDs of the goods listed in CHARACTERS_CATEGORY.
		/// </summary>
		public const string CHARACTER_CLUBS_ITEM_ID = "character_clubs";
		public const string CHARACTER_FIRE_ITEM_ID = "character_fire";

		// equipable clothes item ids: Balls
		public const string CLOTHES_BALLS_SHIRT_1_ITEM_ID = "clothes_balls_shirt_1";
		public const string CLOTHES_BALLS_SHIRT_2_ITEM_ID = "clothes_balls_shirt_2";
		public const string CLOTHES_BALLS_SHIRT_3_ITEM_ID = "clothes_balls_shirt_3";
		public const string CLOTHES_BALLS_SHIRT_4_ITEM_ID = "clothes_balls_shirt_4";
		public const string CLOTHES_BALLS_SHIRT_5_ITEM_ID = "clothes_balls_shirt_5";
		public const string CLOTHES_BALLS_SHIRT_6_ITEM_ID = "clothes_balls_shirt_6";
		/// <summary>
		/// The constant name says TROUSER, but the stored ID string uses the plural "trousers".
		/// Item lookups and category membership match on the string value, not on the constant's
		/// name.
		/// </summary>
		public const string CLOTHES_BALLS_TROUSER_1_ITEM_ID = "clothes_balls_trousers_1";
		public const string CLOTHES_BALLS_TROUSER_2_ITEM_ID = "clothes_balls_trousers_2";
		public const string CLOTHES_BALLS_TROUSER_3_ITEM_ID = "clothes_balls_trousers_3";
		public const string CLOTHES_BALLS_TROUSER_4_ITEM_ID = "clothes_balls_trousers_4";
		public const string CLOTHES_BALLS_SKIN_1_ITEM_ID = "clothes_balls_skin_1";
		public const string CLOTHES_BALLS_SKIN_2_ITEM_ID = "clothes_balls_skin_2";
		public const string CLOTHES_BALLS_SKIN_3_ITEM_ID = "clothes_balls_skin_3";
		public const string CLOTHES_BALLS_ACCESS_1_ITEM_ID = "clothes_balls_access_1";
		public const string CLOTHES_BALLS_ACCESS_2_ITEM_ID = "clothes_balls_access_2";
		public const string CLOTHES_BALLS_ACCESS_3_ITEM_ID = "clothes_balls_access_3";
		public const string CLOTHES_BALLS_ACCESS_4_ITEM_ID = "clothes_balls_access_4";

		// equipable clothes item ids: Clubs
		public const string CLOTHES_CLUBS_SHIRT_1_ITEM_ID = "clothes_clubs_shirt_1";
		public const string CLOTHES_CLUBS_SHIRT_2_ITEM_ID = "clothes_clubs_shirt_2";
		public const string CLOTHES_CLUBS_SHIRT_3_ITEM_ID = "clothes_clubs_shirt_3";
		public const string CLOTHES_CLUBS_SHIRT_4_ITEM_ID = "clothes_clubs_shirt_4";
		public const string CLOTHES_CLUBS_SHIRT_5_ITEM_ID = "clothes_clubs_shirt_5";
		/// <summary>
		/// The Clubs trouser IDs also use the plural "trousers" in their string values, just like
		/// the Balls and Fire ones.
		/// </summary>
		public const string CLOTHES_CLUBS_TROUSER_1_ITEM_ID = "clothes_clubs_trousers_1";
		public const string CLOTHES_CLUBS_TROUSER_2_ITEM_ID = "clothes_clubs_trousers_2";
		public const string CLOTHES_CLUBS_TROUSER_3_ITEM_ID = "clothes_clubs_trousers_3";
		public const string CLOTHES_CLUBS_TROUSER_4_ITEM_ID = "clothes_clubs_trousers_4";
		public const string CLOTHES_CLUBS_TROUSER_5_ITEM_ID = "clothes_clubs_trousers_5";
		public const string CLOTHES_CLUBS_OTHER_1_ITEM_ID = "clothes_clubs_other_1";
		public const string CLOTHES_CLUBS_OTHER_2_ITEM_ID = "clothes_clubs_other_2";
		public const string CLOTHES_CLUBS_OTHER_3_ITEM_ID = "clothes_clubs_other_3";
		public const string CLOTHES_CLUBS_OTHER_4_ITEM_ID = "clothes_clubs_other_4";

		// equipable clothes item ids: Fire
		public const string CLOTHES_FIRE_SHIRT_1_ITEM_ID = "clothes_fire_shirt_1";
		public const string CLOTHES_FIRE_SHIRT_2_ITEM_ID = "clothes_fire_shirt_2";
		public const string CLOTHES_FIRE_SHIRT_3_ITEM_ID = "clothes_fire_shirt_3";
		public const string CLOTHES_FIRE_SHIRT_4_ITEM_ID = "clothes_fire_shirt_4";
		public const string CLOTHES_FIRE_SHIRT_5_ITEM_ID = "clothes_fire_shirt_5";
		public const string CLOTHES_FIRE_SHIRT_6_ITEM_ID = "clothes_fire_shirt_6";
		/// <summary>
		/// The Fire trouser IDs follow the same plural "trousers" spelling as the other two
		/// characters.
		/// </summary>
		public const string CLOTHES_FIRE_TROUSER_1_ITEM_ID = "clothes_fire_trousers_1";
		public const string CLOTHES_FIRE_TROUSER_2_ITEM_ID = "clothes_fire_trousers_2";
		public const string CLOTHES_FIRE_TROUSER_3_ITEM_ID = "clothes_fire_trousers_3";
		public const string CLOTHES_FIRE_TROUSER_4_ITEM_ID = "clothes_fire_trousers_4";
		public const string CLOTHES_FIRE_ACCESS_1_ITEM_ID = "clothes_fire_access_1";
		public const string CLOTHES_FIRE_SKIN_1_ITEM_ID = "clothes_fire_skin_1";
		public const string CLOTHES_FIRE_SKIN_2_ITEM_ID = "clothes_fire_skin_2";
		public const string CLOTHES_FIRE_SHOES_1_ITEM_ID = "clothes_fire_shoes_1";

		// equipable items ids: Balls, Clubs and Fire
		public const string BALLS_1_ITEM_ID = "balls_1";
		/// <summary>
		/// The prop IDs have no "clothes_" prefix, which separates them from the outfit IDs above.
		/// Each of the three prop sets runs from _1 to _6.
		/// </summary>
		public const string BALLS_2_ITEM_ID = "balls_2";
		public const string BALLS_3_ITEM_ID = "balls_3";
		public const string BALLS_4_ITEM_ID = "balls_4";
		public const string BALLS_5_ITEM_ID = "balls_5";
		public const string BALLS_6_ITEM_ID = "balls_6";
		public const string CLUBS_1_ITEM_ID = "clubs_1";
		public const string CLUBS_2_ITEM_ID = "clubs_2";
		public const string CLUBS_3_ITEM_ID = "clubs_3";
		public const string CLUBS_4_ITEM_ID = "clubs_4";
		public const string CLUBS_5_ITEM_ID = "clubs_5";
		public const string CLUBS_6_ITEM_ID = "clubs_6";
		public const string FIRE_1_ITEM_ID = "fire_1";
		public const string FIRE_2_ITEM_ID = "fire_2";
		public const string FIRE_3_ITEM_ID = "fire_3";
		public const string FIRE_4_ITEM_ID = "fire_4";
		public const string FIRE_5_ITEM_ID = "fire_5";
		public const string FIRE_6_ITEM_ID = "fire_6";


		// LifetimeVG item ids
		public const string FIRST_GAME_ITEM_ID = "first_game_item";

		// gold packs
		public const string FREE_GOLDPACK_ITEM_ID = "free_goldpack";
		/// <summary>
		/// These are catalogue item IDs, which GOLD_CATEGORY lists. They are separate from the
		/// market product IDs below, which only the PurchaseWithMarket prices use.
		/// </summary>
		public const string TIER1_GOLDPACK_ITEM_ID = "tier1_goldpack";
		public const string TIER2_GOLDPACK_ITEM_ID = "tier2_goldpack";
		public const string TIER3_GOLDPACK_ITEM_ID = "tier3_goldpack";

		// Product IDs
		public const string TIER1_GOLDPACK_PRODUCT_ID = "com.ixritia.streetjuggler.goldpack1";
		/// <summary>
		/// PurchaseWithMarket passes these product IDs to the platform store, so each one has to
		/// match a product registered there for its tier.
		/// </summary>
		public const string TIER2_GOLDPACK_PRODUCT_ID = "com.ixritia.streetjuggler.goldpack2";
		public const string TIER3_GOLDPACK_PRODUCT_ID = "com.ixritia.streetjuggler.goldpack3";


		/** Virtual Currencies **/

		public static VirtualCurrency GOLD_CURRENCY = new VirtualCurrency("Gold", "", GOLD_CURRENCY_ITEM_ID);
		/// <summary>
		/// Both currencies pass an empty description. Any currency amount in the packs or prices
		/// refers to one of these two objects by its item ID string, not by the field.
		/// </summary>
		public static VirtualCurrency VIDEO_CURRENCY = new VirtualCurrency("Video", "", VIDEO_CURRENCY_ITEM_ID);


		/** Gold packs **/

		public static VirtualCurrencyPack FREE_GOLDPACK = new VirtualCurrencyPack(
			"50 Gold", string.Empty, 
			FREE_GOLDPACK_ITEM_ID, 
			50, GOLD_CURRENCY_ITEM_ID,
			new PurchaseWithVirtualItem (VIDEO_CURRENCY_ITEM_ID, 1)
		);

		/// <summary>
		/// Grants 300 gold for a market price of 1.99, which works out to about 151 gold per unit
		/// of price (300 / 1.99). The tiers below give more gold per unit of price: about 301 for
		/// TIER2 and about 500 for TIER3.
		/// </summary>
		public static VirtualCurrencyPack TIER1_GOLDPACK = new VirtualCurrencyPack(
			"300 Gold", string.Empty, 
			TIER1_GOLDPACK_ITEM_ID, 
			300, GOLD_CURRENCY_ITEM_ID,
			new PurchaseWithMarket (TIER1_GOLDPACK_PRODUCT_ID, 1.99)
		);

		/// <summary>
		/// Grants 1500 gold for 4.99. That is five times TIER1's gold for about 2.5 times its
		/// price.
		/// </summary>
		public static VirtualCurrencyPack TIER2_GOLDPACK = new VirtualCurrencyPack(
			"1500 Gold", string.Empty, 
			TIER2_GOLDPACK_ITEM_ID, 
			1500, GOLD_CURRENCY_ITEM_ID,
			new PurchaseWithMarket (TIER2_GOLDPACK_PRODUCT_ID, 4.99)
		);

		/// <summary>
		/// Grants 5000 gold for 9.99, the best rate of the three market packs at about 500 gold per
		/// unit of price.
		/// </summary>
		public static VirtualCurrencyPack TIER3_GOLDPACK = new VirtualCurrencyPack(
			"5000 Gold", string.Empty, 
			TIER3_GOLDPACK_ITEM_ID, 
			5000, GOLD_CURRENCY_ITEM_ID,
			new PurchaseWithMarket (TIER3_GOLDPACK_PRODUCT_ID, 9.99)
		);




		/** Equipable Virtual Goods **/

		// characters
		public static VirtualGood CHARACTER_BALLS = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsJuggler", "_CLOTHES_BALLS", 
									CHARACTER_BALLS_ITEM_ID,
									new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 0));

		/// <summary>
		/// Like CHARACTER_BALLS, this character costs 0 gold. Its description argument
		/// "_CLOTHES_CLUBS" follows the same pattern as the other two characters ("_CLOTHES_BALLS",
		/// "_CLOTHES_FIRE"), while the props and most clothes pass an empty description.
		/// </summary>
		public static VirtualGood CHARACTER_CLUBS = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsJuggler", "_CLOTHES_CLUBS", 
			CHARACTER_CLUBS_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 0));

		/// <summary>
		/// Third character, also priced at 0 gold. All three character goods sit in
		/// CHARACTERS_CATEGORY, so under the CATEGORY equipping model they share one equip slot.
		/// </summary>
		public static VirtualGood CHARACTER_FIRE = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireJuggler", "_CLOTHES_FIRE", 
			CHARACTER_FIRE_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 0));


		// things to equip
		public static VirtualGood BALLS_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Balls1", string.Empty, 
										BALLS_1_ITEM_ID,
										new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 0));

		/// <summary>
		/// The number in a prop's name does not order it by price. In this set, Balls2 costs 150
		/// gold and Balls3 costs 100. Balls1 is priced at 0.
		/// </summary>
		public static VirtualGood BALLS_2 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Balls2", string.Empty, 
			BALLS_2_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 150));

		public static VirtualGood BALLS_3 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Balls3", string.Empty, 
			BALLS_3_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 100));

		/// <summary>
		/// Balls4 to Balls6 cost 300, 400 and 600 gold, making Balls6 the most expensive item in
		/// BALLS_CATEGORY.
		/// </summary>
		public static VirtualGood BALLS_4 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Balls4", string.Empty, 
			BALLS_4_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 300));

		public static VirtualGood BALLS_5 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Balls5", string.Empty, 
			BALLS_5_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 400));

		public static VirtualGood BALLS_6 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Balls6", string.Empty, 
			BALLS_6_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 600));

		/// <summary>
		/// The Clubs set uses exactly the same price sequence as the Balls set: 0, 150, 100, 300,
		/// 400, 600 for items 1 to 6.
		/// </summary>
		public static VirtualGood CLUBS_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Clubs1", string.Empty, 
			CLUBS_1_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 0));

		public static VirtualGood CLUBS_2 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Clubs2", string.Empty, 
			CLUBS_2_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 150));

		public static VirtualGood CLUBS_3 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Clubs3", string.Empty, 
			CLUBS_3_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 100));

		public static VirtualGood CLUBS_4 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Clubs4", string.Empty, 
			CLUBS_4_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 300));

		public static VirtualGood CLUBS_5 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Clubs5", string.Empty, 
			CLUBS_5_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 400));

		public static VirtualGood CLUBS_6 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Clubs6", string.Empty, 
			CLUBS_6_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 600));

		/// <summary>
		/// The Fire set uses the same six prices in a different order: 0, 300, 400, 600, 100, 150.
		/// So Fire5 (100) is the cheapest paid Fire prop, and Fire4 (600) is the most expensive.
		/// </summary>
		public static VirtualGood FIRE_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Fire1", string.Empty, 
			FIRE_1_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 0));

		public static VirtualGood FIRE_2 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Fire2", string.Empty, 
			FIRE_2_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 300));

		public static VirtualGood FIRE_3 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Fire3", string.Empty, 
			FIRE_3_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 400));

		public static VirtualGood FIRE_4 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Fire4", string.Empty, 
			FIRE_4_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 600));

		public static VirtualGood FIRE_5 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Fire5", string.Empty, 
			FIRE_5_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 100));

		public static VirtualGood FIRE_6 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "Fire6", string.Empty, 
			FIRE_6_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 150));

		//Balls characters
		public static VirtualGood BALLS_SHIRT_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsShirt1", 
													string.Empty, 
													CLOTHES_BALLS_SHIRT_1_ITEM_ID,
													new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 0));

		/// <summary>
		/// Among the Balls shirts, numbers 1 and 5 are priced at 0 gold. The others cost 300, 600,
		/// 300 and 350.
		/// </summary>
		public static VirtualGood BALLS_SHIRT_2 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsShirt2", 
			string.Empty, 
			CLOTHES_BALLS_SHIRT_2_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 300));

		public static VirtualGood BALLS_SHIRT_3 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsShirt3", 
			string.Empty, 
			CLOTHES_BALLS_SHIRT_3_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 600));

		public static VirtualGood BALLS_SHIRT_4 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsShirt4", 
			string.Empty, 
			CLOTHES_BALLS_SHIRT_4_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 300));

		/// <summary>
		/// The second zero-priced Balls shirt, next to BallsShirt1.
		/// </summary>
		public static VirtualGood BALLS_SHIRT_5 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsShirt5", 
			string.Empty, 
			CLOTHES_BALLS_SHIRT_5_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 0));

		public static VirtualGood BALLS_SHIRT_6 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsShirt6", 
			string.Empty, 
			CLOTHES_BALLS_SHIRT_6_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 350));

		//Clubs characters
		public static VirtualGood CLUBS_SHIRT_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsShirt1", 
			string.Empty, 
			CLOTHES_CLUBS_SHIRT_1_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 0));

		/// <summary>
		/// Clubs shirts: ClubsShirt1 is 0 gold, and numbers 2 to 5 cost 200, 350, 250 and 450.
		/// </summary>
		public static VirtualGood CLUBS_SHIRT_2 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsShirt2", 
			string.Empty, 
			CLOTHES_CLUBS_SHIRT_2_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 200));

		public static VirtualGood CLUBS_SHIRT_3 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsShirt3", 
			string.Empty, 
			CLOTHES_CLUBS_SHIRT_3_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 350));

		public static VirtualGood CLUBS_SHIRT_4 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsShirt4", 
			string.Empty, 
			CLOTHES_CLUBS_SHIRT_4_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 250));

		public static VirtualGood CLUBS_SHIRT_5 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsShirt5", 
			string.Empty, 
			CLOTHES_CLUBS_SHIRT_5_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 450));

		//Fire characters
		public static VirtualGood FIRE_SHIRT_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireShirt1", 
			string.Empty, 
			CLOTHES_FIRE_SHIRT_1_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 0));

		/// <summary>
		/// Fire shirts: FireShirt1 is 0 gold, and numbers 2 to 6 cost 150, 300, 350, 500 and 250.
		/// There are six Fire shirts against five Clubs shirts.
		/// </summary>
		public static VirtualGood FIRE_SHIRT_2 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireShirt2", 
			string.Empty, 
			CLOTHES_FIRE_SHIRT_2_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 150));

		public static VirtualGood FIRE_SHIRT_3 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireShirt3", 
			string.Empty, 
			CLOTHES_FIRE_SHIRT_3_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 300));

		public static VirtualGood FIRE_SHIRT_4 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireShirt4", 
			string.Empty, 
			CLOTHES_FIRE_SHIRT_4_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 350));

		public static VirtualGood FIRE_SHIRT_5 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireShirt5", 
			string.Empty, 
			CLOTHES_FIRE_SHIRT_5_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 500));

		public static VirtualGood FIRE_SHIRT_6 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireShirt6", 
			string.Empty, 
			CLOTHES_FIRE_SHIRT_6_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 250));

		//TROUSERS

		//Balls characters
		public static VirtualGood BALLS_TROUSER_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsTrouser1", 
			string.Empty, 
			CLOTHES_BALLS_TROUSER_1_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 0));

		/// <summary>
		/// In each trouser group, item 1 is priced at 0. For Balls, items 2 to 4 cost 100, 200 and
		/// 200, so two trousers share a price.
		/// </summary>
		public static VirtualGood BALLS_TROUSER_2 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsTrouser2", 
			string.Empty, 
			CLOTHES_BALLS_TROUSER_2_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 100));

		public static VirtualGood BALLS_TROUSER_3 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsTrouser3", 
			string.Empty, 
			CLOTHES_BALLS_TROUSER_3_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 200));

		public static VirtualGood BALLS_TROUSER_4 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsTrouser4", 
			string.Empty, 
			CLOTHES_BALLS_TROUSER_4_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 200));

		//Clubs characters
		public static VirtualGood CLUBS_TROUSER_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsTrouser1", 
			string.Empty, 
			CLOTHES_CLUBS_TROUSER_1_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 0));

		/// <summary>
		/// Clubs trousers 2 to 5 cost 450, 150, 150 and 600. This is the only trouser group with a
		/// fifth item.
		/// </summary>
		public static VirtualGood CLUBS_TROUSER_2 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsTrouser2", 
			string.Empty, 
			CLOTHES_CLUBS_TROUSER_2_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 450));

		public static VirtualGood CLUBS_TROUSER_3 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsTrouser3", 
			string.Empty, 
			CLOTHES_CLUBS_TROUSER_3_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 150));

		public static VirtualGood CLUBS_TROUSER_4 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsTrouser4", 
			string.Empty, 
			CLOTHES_CLUBS_TROUSER_4_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 150));

		public static VirtualGood CLUBS_TROUSER_5 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsTrouser5", 
			string.Empty, 
			CLOTHES_CLUBS_TROUSER_5_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 600));

		//Fire characters
		public static VirtualGood FIRE_TROUSER_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireTrouser1", 
			string.Empty, 
			CLOTHES_FIRE_TROUSER_1_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 0));

		/// <summary>
		/// Fire trousers 2 to 4 cost 100, 250 and 150 gold.
		/// </summary>
		public static VirtualGood FIRE_TROUSER_2 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireTrouser2", 
			string.Empty, 
			CLOTHES_FIRE_TROUSER_2_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 100));

		public static VirtualGood FIRE_TROUSER_3 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireTrouser3", 
			string.Empty, 
			CLOTHES_FIRE_TROUSER_3_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 250));

		public static VirtualGood FIRE_TROUSER_4 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireTrouser4", 
			string.Empty, 
			CLOTHES_FIRE_TROUSER_4_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 150));

		//SKINS

		//Balls characters
		public static VirtualGood BALLS_SKIN_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsSkin1", 
			"|Unequipable",
			CLOTHES_BALLS_SKIN_1_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 600));

		/// <summary>
		/// The Balls skins pass "|Unequipable" as their description argument, where other clothes
		/// pass an empty string. None of the three skins is free: they cost 600, 450 and 250.
		/// </summary>
		public static VirtualGood BALLS_SKIN_2 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsSkin2", 
			"|Unequipable", 
			CLOTHES_BALLS_SKIN_2_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 450));

		public static VirtualGood BALLS_SKIN_3 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsSkin3", 
			"|Unequipable", 
			CLOTHES_BALLS_SKIN_3_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 250));

		// Accessories

		//Balls characters
		public static VirtualGood BALLS_ACCESS_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsAccess1",
			string.Empty, 
			CLOTHES_BALLS_ACCESS_1_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 500));

		/// <summary>
		/// Balls accessories have no zero-priced item. They cost 500, 350, 500 and 150.
		/// </summary>
		public static VirtualGood BALLS_ACCESS_2 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsAccess2",
			string.Empty, 
			CLOTHES_BALLS_ACCESS_2_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 350));

		public static VirtualGood BALLS_ACCESS_3 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsAccess3",
			string.Empty, 
			CLOTHES_BALLS_ACCESS_3_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 500));

		public static VirtualGood BALLS_ACCESS_4 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "BallsAccess4",
			string.Empty, 
			CLOTHES_BALLS_ACCESS_4_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 150));

		//Clubs characters
		public static VirtualGood CLUBS_OTHER_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsOther1", 
			string.Empty, 
			CLOTHES_CLUBS_OTHER_1_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 100));

		/// <summary>
		/// All four Clubs "other" items cost 100 gold each.
		/// </summary>
		public static VirtualGood CLUBS_OTHER_2 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsOther2", 
			string.Empty, 
			CLOTHES_CLUBS_OTHER_2_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 100));

		public static VirtualGood CLUBS_OTHER_3 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsOther3", 
			string.Empty, 
			CLOTHES_CLUBS_OTHER_3_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 100));

		public static VirtualGood CLUBS_OTHER_4 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "ClubsOther4", 
			string.Empty, 
			CLOTHES_CLUBS_OTHER_4_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 100));

		//Fire characters
		public static VirtualGood FIRE_ACCESS_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireAccess1", 
			string.Empty,
			CLOTHES_FIRE_ACCESS_1_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 450));

		/// <summary>
		/// Unlike the Balls skins, the Fire skins pass an empty description. They cost 400 and 600
		/// gold.
		/// </summary>
		public static VirtualGood FIRE_SKIN_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireSkin1", 
			string.Empty, 
			CLOTHES_FIRE_SKIN_1_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 400));

		public static VirtualGood FIRE_SKIN_2 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireSkin2", 
			string.Empty, 
			CLOTHES_FIRE_SKIN_2_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 600));

		/// <summary>
		/// At 50 gold, the shoes are the cheapest paid good in the catalogue.
		/// </summary>
		public static VirtualGood FIRE_SHOES_1 = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, "FireShoes1", 
			string.Empty, 
			CLOTHES_FIRE_SHOES_1_ITEM_ID,
			new PurchaseWithVirtualItem(GOLD_CURRENCY_ITEM_ID, 50));


		/** Lifetime Virtual Goods **/

		public static LifetimeVG FIRST_GAME_ITEM = new LifetimeVG(
			"FirstItem", "", 
			FIRST_GAME_ITEM_ID,
			new PurchaseWithVirtualItem (GOLD_CURRENCY_ITEM_ID, 0)
		);



		/** Virtual Categories **/

		// The first one
		public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
			"Characters", new List<string> (new string[] {
				FIRST_GAME_ITEM_ID
			})
		);

		/// <summary>
		/// Lists the three character IDs. The trailing comma after the last ID is legal C# and adds
		/// no element.
		/// </summary>
		public static VirtualCategory CHARACTERS_CATEGORY = new VirtualCategory(
			"Characters", new List<string> (new string[] {
				CHARACTER_BALLS_ITEM_ID,
				CHARACTER_CLUBS_ITEM_ID,
				CHARACTER_FIRE_ITEM_ID,
			})
		);

		//Balls Categories
		public static VirtualCategory BALLS_SHIRT_CATEGORY = new VirtualCategory(
			"Balls shirt", new List<string> (new string[] {
				CLOTHES_BALLS_SHIRT_1_ITEM_ID,
				CLOTHES_BALLS_SHIRT_2_ITEM_ID,
				CLOTHES_BALLS_SHIRT_3_ITEM_ID,
				CLOTHES_BALLS_SHIRT_4_ITEM_ID,
				CLOTHES_BALLS_SHIRT_5_ITEM_ID,
				CLOTHES_BALLS_SHIRT_6_ITEM_ID
			})
		);

		/// <summary>
		/// Each category copies its ID array into its own new List, so no two categories share a
		/// list instance.
		/// </summary>
		public static VirtualCategory BALLS_TROUSER_CATEGORY = new VirtualCategory(
			"Balls trousers", new List<string> (new string[] {
				CLOTHES_BALLS_TROUSER_1_ITEM_ID,
				CLOTHES_BALLS_TROUSER_2_ITEM_ID,
				CLOTHES_BALLS_TROUSER_3_ITEM_ID,
				CLOTHES_BALLS_TROUSER_4_ITEM_ID
			})
		);

		/// <summary>
		/// Holds the three Balls skin IDs, the same three goods that carry the "|Unequipable"
		/// description.
		/// </summary>
		public static VirtualCategory BALLS_SKIN_CATEGORY = new VirtualCategory(
			"Balls skins", new List<string> (new string[] {
				CLOTHES_BALLS_SKIN_1_ITEM_ID,
				CLOTHES_BALLS_SKIN_2_ITEM_ID,
				CLOTHES_BALLS_SKIN_3_ITEM_ID
			})
		);

		/// <summary>
		/// The four Balls accessory IDs, in the same order as the BALLS_ACCESS goods in GetGoods.
		/// </summary>
		public static VirtualCategory BALLS_ACCESS_CATEGORY = new VirtualCategory(
			"Balls accessories", new List<string> (new string[] {
				CLOTHES_BALLS_ACCESS_1_ITEM_ID,
				CLOTHES_BALLS_ACCESS_2_ITEM_ID,
				CLOTHES_BALLS_ACCESS_3_ITEM_ID,
				CLOTHES_BALLS_ACCESS_4_ITEM_ID
			})
		);

		//Clubs Categories
		public static VirtualCategory CLUBS_SHIRT_CATEGORY = new VirtualCategory(
			"Clubs shirt", new List<string> (new string[] {
				CLOTHES_CLUBS_SHIRT_1_ITEM_ID,
				CLOTHES_CLUBS_SHIRT_2_ITEM_ID,
				CLOTHES_CLUBS_SHIRT_3_ITEM_ID,
				CLOTHES_CLUBS_SHIRT_4_ITEM_ID,
				CLOTHES_CLUBS_SHIRT_5_ITEM_ID
			})
		);

		/// <summary>
		/// Five Clubs trouser IDs, matching CLUBS_TROUSER_1 through CLUBS_TROUSER_5.
		/// </summary>
		public static VirtualCategory CLUBS_TROUSER_CATEGORY = new VirtualCategory(
			"Clubs trousers", new List<string> (new string[] {
				CLOTHES_CLUBS_TROUSER_1_ITEM_ID,
				CLOTHES_CLUBS_TROUSER_2_ITEM_ID,
				CLOTHES_CLUBS_TROUSER_3_ITEM_ID,
				CLOTHES_CLUBS_TROUSER_4_ITEM_ID,
				CLOTHES_CLUBS_TROUSER_5_ITEM_ID
			})
		);

		/// <summary>
		/// Groups the four Clubs "other" goods, which are all priced at 100 gold.
		/// </summary>
		public static VirtualCategory CLUBS_OTHER_CATEGORY = new VirtualCategory(
			"Clubs other", new List<string> (new string[] {
				CLOTHES_CLUBS_OTHER_1_ITEM_ID,
				CLOTHES_CLUBS_OTHER_2_ITEM_ID,
				CLOTHES_CLUBS_OTHER_3_ITEM_ID,
				CLOTHES_CLUBS_OTHER_4_ITEM_ID
			})
		);

		//Fire Categories
		public static VirtualCategory FIRE_SHIRT_CATEGORY = new VirtualCategory(
			"Fire shirt", new List<string> (new string[] {
				CLOTHES_FIRE_SHIRT_1_ITEM_ID,
				CLOTHES_FIRE_SHIRT_2_ITEM_ID,
				CLOTHES_FIRE_SHIRT_3_ITEM_ID,
				CLOTHES_FIRE_SHIRT_4_ITEM_ID,
				CLOTHES_FIRE_SHIRT_5_ITEM_ID,
				CLOTHES_FIRE_SHIRT_6_ITEM_ID
			})
		);

		/// <summary>
		/// Four Fire trouser IDs. The Fire clothes are split over five categories: shirts,
		/// trousers, accessories, skins and shoes.
		/// </summary>
		public static VirtualCategory FIRE_TROUSER_CATEGORY = new VirtualCategory(
			"Fire trousers", new List<string> (new string[] {
				CLOTHES_FIRE_TROUSER_1_ITEM_ID,
				CLOTHES_FIRE_TROUSER_2_ITEM_ID,
				CLOTHES_FIRE_TROUSER_3_ITEM_ID,
				CLOTHES_FIRE_TROUSER_4_ITEM_ID
			})
		);

		/// <summary>
		/// Contains a single ID. Under the CATEGORY equipping model, this item therefore has no
		/// other good in its category.
		/// </summary>
		public static VirtualCategory FIRE_ACCESS_CATEGORY = new VirtualCategory(
			"Fire accessories", new List<string> (new string[] {
				CLOTHES_FIRE_ACCESS_1_ITEM_ID,
			})
		);

		/// <summary>
		/// The two Fire skin IDs. The trailing comma adds no third entry.
		/// </summary>
		public static VirtualCategory FIRE_SKIN_CATEGORY = new VirtualCategory(
			"Fire skins", new List<string> (new string[] {
				CLOTHES_FIRE_SKIN_1_ITEM_ID,
				CLOTHES_FIRE_SKIN_2_ITEM_ID,
			})
		);

		/// <summary>
		/// A one-item category for the shoes good.
		/// </summary>
		public static VirtualCategory FIRE_SHOES_CATEGORY = new VirtualCategory(
			"Fire shoes", new List<string> (new string[] {
				CLOTHES_FIRE_SHOES_1_ITEM_ID,
			})
		);

		//Other categories
		public static VirtualCategory BALLS_CATEGORY = new VirtualCategory(
			"Balls", new List<string> (new string[] {
				BALLS_1_ITEM_ID,
				BALLS_2_ITEM_ID,
				BALLS_3_ITEM_ID,
				BALLS_4_ITEM_ID,
				BALLS_5_ITEM_ID,
				BALLS_6_ITEM_ID
			})
		);

		/// <summary>
		/// The six Clubs prop IDs, kept apart from the Clubs clothing categories so that a prop and
		/// a shirt sit in different categories.
		/// </summary>
		public static VirtualCategory CLUBS_CATEGORY = new VirtualCategory(
			"Clubs", new List<string> (new string[] {
				CLUBS_1_ITEM_ID,
				CLUBS_2_ITEM_ID,
				CLUBS_3_ITEM_ID,
				CLUBS_4_ITEM_ID,
				CLUBS_5_ITEM_ID,
				CLUBS_6_ITEM_ID
			})
		);

		/// <summary>
		/// The six Fire prop IDs, matching FIRE_1 through FIRE_6 in GetGoods.
		/// </summary>
		public static VirtualCategory FIRE_CATEGORY = new VirtualCategory(
			"Fire", new List<string> (new string[] {
				FIRE_1_ITEM_ID,
				FIRE_2_ITEM_ID,
				FIRE_3_ITEM_ID,
				FIRE_4_ITEM_ID,
				FIRE_5_ITEM_ID,
				FIRE_6_ITEM_ID
			})
		);

		/// <summary>
		/// The only category whose entries are currency pack IDs rather than good IDs. It lists all
		/// four packs returned by GetCurrencyPacks, in the same order.
		/// </summary>
		public static VirtualCategory GOLD_CATEGORY = new VirtualCategory(
			"Gold", new List<string> (new string[] {
				FREE_GOLDPACK_ITEM_ID, 
				TIER1_GOLDPACK_ITEM_ID,
				TIER2_GOLDPACK_ITEM_ID,
				TIER3_GOLDPACK_ITEM_ID
			})
		);
	}
}
