/*
 * An animator state behaviour that hides the tutorial drag-hand controller on the animator's own
 * object each time the attached state is exited.
 */
using UnityEngine;
using IoC;
using UIComponents;

namespace UIControllers {
    public class TutorialWarehouseShopDragHandDragBehaviour : StateMachineBehaviour {
        override public void OnStateExit(Animator animator, 
			AnimatorStateInfo stateInfo, int layerIndex) {
            var controller = animator.GetComponent<TutorialShopDragHandUIController>();
            controller.hide();
        }
    }
}
