/*
 * Describes a special purchasable item by its kind, its price resource and its pack size.
 */
namespace Models
{
  public interface ISpecialPurchasableItemModel
  {
    string Kind { get; }
    IResource Price { get; }
    int PackSize { get; }
  }
}
