// Stand-in for the store plug-in (billing): the market always answers unpaid.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    /// <summary>Purchase event; the market never pays, so only a test raises it.</summary>
    public static class StoreEvents
    {
        public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;

        /// <summary>For tests only: the market's answer to a paid purchase of the item.</summary>
        public static void RaiseMarketPurchase(PurchasableVirtualItem pvi)
        {
            if (OnMarketPurchase != null) OnMarketPurchase(pvi, string.Empty, new Dictionary<string, string>());
        }
    }
}
