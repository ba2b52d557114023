/*
 * Pairs the list of shop tabs with the tab shown first; ShopDataProvider passes its first tab,
 * Buildings.
 */
using System.Collections.Generic;

namespace Shop
{
    /// <summary>
    /// Вьюмодель всего магазина
    /// </summary>
    public struct ShopViewModel
    {
        public List<ShopTabViewModel> tabs;
        public ShopTabViewModel openedTab;

        public ShopViewModel(List<ShopTabViewModel> tabs, ShopTabViewModel openedTab)
        {
            this.tabs = tabs;
            this.openedTab = openedTab;
        }
    }
}
