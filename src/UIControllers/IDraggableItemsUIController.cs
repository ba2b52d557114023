/*
 * Draggable item lists that can activate their next item.
 */
using Controllers;

namespace UIControllers
{
  public interface IDraggableItemsUIController
  {
    void activateNextItem ();
  }
}
