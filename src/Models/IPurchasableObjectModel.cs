namespace Models
{
  public interface IPurchasableObjectModel : IAbstractObjectModel
  {
    /// <summary>
    /// One price a step: the n-th object of a kind costs the n-th entry.
    /// </summary>
    IResources Price { get; }
  }
}
