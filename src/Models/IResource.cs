/*
 * Common arithmetic contract for any game resource, held as an integer Amount with a Kind string.
 * inc, dec and multAssign return nothing, so they change this resource, while add, sub and mult
 * return their result as an IResource; each accepts another resource or a double, int or uint. It
 * also offers comparisons, splitting into groups, cloning, a gold-value view and conversion to
 * proto cost and reserve messages.
 */
namespace Models
{
  /*IResource - универсальный интерфейс для любых ресурсов*/
  public interface IResource
  {
    int Amount { get; }
    string AmountString { get; }

    void inc (IResource increment);
    void inc (double increment);
    void inc (int increment);
    void inc (uint increment);

    void dec (IResource decrement);
    void dec (double decrement);
    void dec (int decrement);
    void dec (uint decrement);

    void multAssign (IResource multiplier);
    void multAssign (double multiplier);
    void multAssign (int multiplier);
    void multAssign (uint multiplier);

    IResource add (IResource addend);
    IResource add (double addend);
    IResource add (int addend);
    IResource add (uint addend);

    IResource sub (IResource subtrahend);
    IResource sub (double subtrahend);
    IResource sub (int subtrahend);
    IResource sub (uint subtrahend);

    IResource mult (IResource multiplier);
    IResource mult (double multiplier);
    IResource mult (int multiplier);
    IResource mult (uint multiplier);
    
    bool equal (IResource compareTo);
    bool greater (IResource compareTo);
    bool less (IResource compareTo);
    bool greaterOrEqual (IResource compareTo);
    bool lessOrEqual (IResource compareTo);
    
    IResources split (int groupsNumber);//Разбить ресурс на группы
    
    string Kind { get; }

    IResource clone ();
    /// <summary>
    /// Copy that takes the given amount instead of the current one.
    /// </summary>
    IResource clone (int amount);

    bool sameTypeAs (IResource compareTo);//Проверить, одинаковые ли у ресурсов виды
    
    IResource ToGold { get; } //стоимость ресурса в золоте
    proto.model.PCost ToPCost { get; } // convert to proto replacement
    proto.model.PReserve ToPReserve { get; } // convert to proto replacement
  }
}
