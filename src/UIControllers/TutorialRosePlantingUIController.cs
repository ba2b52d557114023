/*
 * Binds the draggable-items tutorial to rose controllers and the rose planting gesture context,
 * and on Awake registers the dialog in the IoC container so other code can resolve it.
 */
using Lazy;
using UnityEngine;
using Logger = Controllers.Logger;

namespace UIControllers
{
    public class TutorialRosePlantingUIController : 
            TutorialDraggableItemsUIController<Controllers.RoseController, Controllers.TutorialRosePlantingGestureContext>
    {
        protected override void Awake()
        {
            base.Awake();
            
            IoC.IoCContainer.RegisterInstance(this);
        }
    }
}

public class TutorialRosePlantingTutorialHandPlantingDoneBehaviour : StateMachineBehaviour
{
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}
}
