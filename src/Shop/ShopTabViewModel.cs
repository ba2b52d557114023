/*
 * Data for one shop tab: type, icon name, title, whether to show its notification dot and its
 * ordered item view models.
 */
using System.Collections.Generic;
using UIControllers;

namespace Shop
{
    public class ShopTabViewModel
    {
        public ShopTabType type;
        public string icon;
        public string title;
        public bool displayNotification;
        public List<ShopItemViewModel> itemViewModels;

        public ShopTabViewModel(ShopTabType type, string icon, string title, bool displayNotification, List<ShopItemViewModel> itemViewModels)
        {
            this.type = type;
            this.icon = icon;
            this.title = title;
            this.displayNotification = displayNotification;
            this.itemViewModels = itemViewModels;
        }
    }
}
