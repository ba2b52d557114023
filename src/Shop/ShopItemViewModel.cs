/*
 * Flat data for one shop row, filled by ShopDataProvider and rendered by ShopItemView. Null or
 * empty fields tell the view to hide the matching part.
 */
using Models;
using UIControllers;

namespace Shop
{
    public class ShopItemViewModel
    {
        /// <summary>
        /// orderBy and needLevel only order locked items in the shop list; they are zero for plants
        /// and special items.
        /// </summary>
        public int orderBy;
        public int needLevel;

        public ShopItemState state;
        /// <summary>
        /// In the shown builders at most one of these two is set: the purchasable model for regular
        /// items and the special model for special items, with plants setting neither.
        /// </summary>
        public PurchasableObjectGeneralModel purchasableObjectModel;
        public ISpecialPurchasableItemModel specialModel;
        public string kind;
        public string title;
        public string icon;
        public IconBackgroundType iconBackgroundType;
        public string description;
        public string lockMessage;
        public string amount;
        /// <summary>
        /// Null hides the price view; locked and completed items have it cleared.
        /// </summary>
        public ShopPriceViewModel? priceViewModel;
        public string packSize;

        public string growTime;
        public string harvestCount;
        public string harvestIcon;

        public bool displayLockIcon;
        public bool displayOkMark;
        public bool displayNotification;

        /// <summary>
        /// Every argument is positional and copied as is, so callers must keep this exact order.
        /// </summary>
        public ShopItemViewModel(
            int orderBy, 
            int needLevel, 
            ShopItemState state, 
            PurchasableObjectGeneralModel purchasableObjectModel, 
            ISpecialPurchasableItemModel specialModel, 
            string kind, 
            string title, 
            string icon, 
            IconBackgroundType iconBackgroundType,
            string description,
            string lockMessage,
            string amount,
            ShopPriceViewModel? priceViewModel,
            string packSize,
            string growTime,
            string harvestCount,
            string harvestIcon,
            bool displayLockIcon,
            bool displayOkMark,
            bool displayNotification
        )
        {
            this.orderBy = orderBy;
            this.needLevel = needLevel;

            this.state = state;
            this.purchasableObjectModel = purchasableObjectModel;
            this.specialModel = specialModel;
            this.kind = kind;
            this.title = title;
            this.icon = icon;
            this.iconBackgroundType = iconBackgroundType;
            this.description = description;
            this.lockMessage = lockMessage;
            this.amount = amount;
            this.priceViewModel = priceViewModel;
            this.packSize = packSize;
            this.growTime = growTime;
            this.harvestCount = harvestCount;
            this.harvestIcon = harvestIcon;
            this.displayLockIcon = displayLockIcon;
            this.displayOkMark = displayOkMark;
            this.displayNotification = displayNotification;
        }
    }
}
