namespace Models
{
  /*Интерфейс складируемых на складе ресурсов
  * Т. е. ресурсы, вес которых можно определить на складе*/
  public interface IWarehouseResource
  {
    /// <summary>
    /// IResources also implements this, so a whole list reports one Weight.
    /// </summary>
    int Weight { get; }
  }
}
