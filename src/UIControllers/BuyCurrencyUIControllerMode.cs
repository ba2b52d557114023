/*
 * Currency mode for buying: stardust, gold or coin.
 */
namespace UIControllers
{
  public enum BuyCurrencyUIControllerMode
  {
    Stardust,
    Gold,
    Coin
  }
}
