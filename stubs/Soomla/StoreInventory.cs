// Stand-in for the store plug-in (billing): the market always answers unpaid.
using System;

namespace Soomla.Store
{
    public static class StoreInventory
    {
        /// <summary>Looks the item up; the market answers unpaid and no purchase event is raised.</summary>
        public static void BuyItem(string itemId)
        {
            if (itemId != null && SoomlaStore.Items.ContainsKey(itemId))
                Console.WriteLine("store: " + itemId + " not paid");
            else
                Console.WriteLine("store: " + itemId + " unknown");
        }
    }
}
