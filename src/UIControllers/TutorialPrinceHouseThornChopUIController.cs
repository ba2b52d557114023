/*
 * Binds the draggable-items tutorial to prince house thorn controllers and their chopping gesture
 * context, and registers the dialog in the IoC container on Awake.
 */
using Controllers;
using Lazy;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
    public class TutorialPrinceHouseThornChopUIController :
            TutorialDraggableItemsUIController<PrinceHouseThornController, TutorialPrinceHouseThornChoppingGestureContext>
    {
        protected override void Awake()
        {
            base.Awake();
            
            IoC.IoCContainer.RegisterInstance(this);
        }
    }
}
