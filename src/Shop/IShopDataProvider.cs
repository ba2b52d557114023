/*
 * Supplies the view model that the shop screen is built from.
 */
using Models;
using UIControllers;

namespace Shop
{
  public interface IShopDataProvider
  {
    ShopViewModel getShopViewModel ();
  }
}
