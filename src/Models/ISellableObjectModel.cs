/*
 * Object model that also exposes the resources it sells for.
 */
namespace Models
{
  public interface ISellableObjectModel : IAbstractObjectModel
  {
    IResources SellPrice { get; }
  }
}
