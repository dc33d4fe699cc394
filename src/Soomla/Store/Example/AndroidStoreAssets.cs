using Soomla;
using Soomla.Store;

namespace Soomla.Store.Example
{
	/// <summary>
	/// This class defines our game's economy, which includes virtual goods, virtual currencies, 
	/// and virtual currency packs.
	/// </summary>
	public class AndroidStoreAssets : IStoreAssets 
	{
        // Virtual Currency
        public static VirtualCurrency CurrencyGold = new VirtualCurrency(
                "Gold",
                "gold coins",
                "CurrencyGold"
                );

        // Virtual Goods
        public static VirtualGood BlockAd = new LifetimeVG
                (
                "No Ads",
                "Permanently remove in-game advertisement",
                "BlockAd",
                new PurchaseWithMarket("android.zombiemadness.blockad", 0.99)
        );

        /// <summary>
        /// Shares the "No Ads" name with BlockAd but has its own item id and market product, so
        /// both are listed as separate goods.
        /// </summary>
        public static VirtualGood BlockAds = new LifetimeVG
                (
                "No Ads",
                "P",
                "BlockAds",
                new PurchaseWithMarket("android.zombiemadness.blockads", 1.99)
        );

        public static VirtualGood UnlimitedArty = new LifetimeVG(
            "Unlimited arty strike",
            "Unlimited Artillery calls per day",
            "UnlimitedArty",
            new PurchaseWithMarket("android.zombiemadness.unlimitedarty", 1.99)
        );

        // Virtual Currency Packs
        public static VirtualCurrencyPack gold1000 = new VirtualCurrencyPack(
                "+1000 Gold",                           // name
                string.Empty,                           // description
                "gold1000",                             // item id
                1000,                                   // number of currencies in the pack
                "CurrencyGold",                         // the currency associated with this pack
                new PurchaseWithMarket("android.zombiemadness.gold1000", 0.99));    // purchase type

        public static VirtualCurrencyPack gold2500 = new VirtualCurrencyPack(
                "+2500 Gold",                           // name
                string.Empty,                           // description
                "gold2500",                             // item id
                2500,                                   // number of currencies in the pack
                "CurrencyGold",                         // the currency associated with this pack
                new PurchaseWithMarket("android.zombiemadness.gold2500", 0.99));    // purchase type

        public static VirtualCurrencyPack gold5000 = new VirtualCurrencyPack(
                "+5000 Gold",                           // name
                string.Empty,                           // description
                "gold5000",                             // item id
                5000,                                   // number of currencies in the pack
                "CurrencyGold",                         // the currency associated with this pack
                new PurchaseWithMarket("android.zombiemadness.gold5000", 0.99));    // purchase type

		
        public const string TURN_GREEN_NONCOINS_PRODUCT_ID = "turn_green";

        /// <summary>
		/// see parent
		/// </summary>
		public int GetVersion() { 
			// Soomla compares this number to decide whether stored economy data must be refreshed;
			// raise it when the goods, packs or currencies below change.
			return 1; 
		}
		
		
  		public VirtualCurrency[] GetCurrencies() {
            // Packs name their currency by the item id "CurrencyGold", which must match the id
            // given here.
            return new VirtualCurrency[]{CurrencyGold};
		}
		public VirtualGood[] GetGoods() {
            // Each good listed here is registered with the store; a good left out of this array
            // cannot be bought even though it is defined above.
            return new VirtualGood[]{UnlimitedArty, BlockAd, BlockAds};
        }

  		public VirtualCurrencyPack[] GetCurrencyPacks() {
  			return new VirtualCurrencyPack[] { gold1000, gold2500, gold5000 };
  		}

  		public VirtualCategory[] GetCategories() {
  			// No categories are defined, so the array is empty rather than null.
  			return new VirtualCategory[]{};
  		}
	}
}
