/*
 * Draggable item UI that can show a tutorial hand.
 */
using UnityEngine;


namespace UIControllers
{
  public interface ITutorialDraggableItemsUIController
  {
    void displayTutorialHand ();
  }
}
