/*
 * Background style of an icon: simple or gold.
 */
namespace Shop
{
  public enum IconBackgroundType
  {
    Simple,
    Gold
  }
}
