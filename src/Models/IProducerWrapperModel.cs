namespace Models
{
  /// <summary>
  /// An object on the map that produces through the producer it holds.
  /// </summary>
  public interface IProducerWrapperModel : IProducerModel, IPurchasableObjectModel
  {
  }
}
