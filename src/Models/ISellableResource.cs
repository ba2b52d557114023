namespace Models
{
  /*Интерфейс ресурса, продаваемого в магазине
   * OrderPrice - стоимость заказа */
  public interface ISellableResource : IResource
  {
    IResources OrderPrice { get; }

    /// <summary>
    /// Hides IResource.clone(int) so callers holding this interface keep the sellable type.
    /// </summary>
    new ISellableResource clone (int amount);
  }
}
