// Stand-in for the store plug-in (billing): the market always answers unpaid.
using System.Collections.Generic;

namespace Soomla.Store
{
    /// <summary>Keeps the items of the given assets by item id; starting billing does nothing.</summary>
    public static class SoomlaStore
    {
        public static bool initialized;

        internal static readonly Dictionary<string, object> Items = new Dictionary<string, object>();

        public static void Initialize(IStoreAssets assets)
        {
            foreach (VirtualCurrency c in assets.GetCurrencies()) Items[c.ItemId] = c;
            foreach (VirtualGood g in assets.GetGoods()) Items[g.ItemId] = g;
            foreach (VirtualCurrencyPack p in assets.GetCurrencyPacks()) Items[p.ItemId] = p;
            initialized = true;
        }

        public static void StartIabServiceInBg() { }
    }
}
