/*
 * Animator state behaviours for the tutorial drag hand: during the move state the hand glides
 * toward its controller's Destination and fires DestinationReachedParam once close, and on
 * entering the released state the hand is hidden.
 */
using UnityEngine;

namespace UIControllers
{
    public class TutorialShopDragHandMoveBehaviour : StateMachineBehaviour
    {
        private TutorialShopDragHandUIController TutorialShopDragHandUIController;
        
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // The controller is looked up on each state entry, which Unity runs before the state's
            // updates.
            TutorialShopDragHandUIController = animator.GetComponent<TutorialShopDragHandUIController>();
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            var representation = TutorialShopDragHandUIController.transform as RectTransform;
            // Each frame covers deltaTime times 3 of the remaining distance, an eased approach; at
            // 60 frames per second that is 5 percent per frame. Assigning the Vector2 back sets z
            // to zero.
            representation.position = Vector2.Lerp(representation.position, 
                                                   TutorialShopDragHandUIController.Destination, 
                                                   Time.deltaTime * 3);

            // Being closer than one unit counts as arrived, which ends the otherwise never-ending
            // approach.
            if (((Vector2)representation.position                        - TutorialShopDragHandUIController.Destination).magnitude < 1)
            {
                animator.SetTrigger(TutorialShopDragHandUIController.DestinationReachedParam);
            }
        }
    }

    public class TutorialShopDragHandReleasedBehaviour : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.GetComponent<TutorialShopDragHandUIController>().hide();
        }
    }

}
