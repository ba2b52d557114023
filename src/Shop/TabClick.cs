/*
 * Handler signature for a shop tab click, which receives the clicked ShopTabView.
 */
namespace Shop
{
  public delegate void TabClick (ShopTabView tab);
}
