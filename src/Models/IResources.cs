/*
 * A list of IResource items that also has a warehouse Weight, with int arithmetic that either
 * changes the list or returns an IResources, plus a gold-value view.
 */
using System.Collections;
using System.Collections.Generic;

namespace Models
{
  /*По сути это обертка над списком ресурсов*/
  public interface IResources : IList<IResource>, IWarehouseResource
  {
    void inc (int increment);
    void dec (int decrement);
    void multAssign (int multiplier);

    IResources add (int addend);
    IResources sub (int subtrahend);
    IResources mult (int multiplier);

    IResource ToGold { get; }
  }
}
