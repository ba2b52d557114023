/*
 * Shop tab types with fixed values, from Buildings at 0 to Special at 4.
 */
namespace UIControllers {
  public enum ShopTabType {
    Buildings = 0,
    Animals = 1,
    Plants = 2,
    Decor = 3,
    Special = 4
  }
}
