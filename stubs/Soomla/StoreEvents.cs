// Stand-in for the store plug-in (billing): the market always answers unpaid.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    /// <summary>Purchase event; never raised, since no purchase is ever paid.</summary>
    public static class StoreEvents
    {
        public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
    }
}
