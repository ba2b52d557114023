/*
 * Draggable item whose drag does nothing and whose tap displays its Hint.
 */
namespace UIControllers
{
    using Controllers;


    public class GarbageChopperUIController: DraggableItemUIController
    {
        public override void dragged()
        {

        }
        public override void tapped()
        {
            Hint.display();
        }
    }
}
