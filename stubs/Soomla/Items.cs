// Stand-in for the store plug-in (billing): the market always answers unpaid.
namespace Soomla.Store
{
    public class VirtualCurrency
    {
        public string ItemId { get; }

        /// <summary>
        /// Keeps only the item id; Soomla also keeps name and description.
        /// </summary>
        public VirtualCurrency(string name, string description, string itemId)
        {
            ItemId = itemId;
        }
    }

    public class PurchaseWithMarket
    {
        /// <summary>
        /// Product id and price are dropped, unlike in Soomla.
        /// </summary>
        public PurchaseWithMarket(string productId, double price) { }
    }

    public abstract class PurchasableVirtualItem
    {
        public string ItemId { get; }

        protected PurchasableVirtualItem(string itemId)
        {
            ItemId = itemId;
        }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string itemId) : base(itemId) { }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
            : base(itemId) { }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public VirtualCurrencyPack(string name, string description, string itemId,
            int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType)
            : base(itemId) { }
    }

    public class VirtualCategory { }
}
