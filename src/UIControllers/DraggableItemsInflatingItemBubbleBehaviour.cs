/*
 * Animator state behaviour that hashes the "Next Item Bubble" parameter once, in the static
 * constructor, so it is not hashed again for every instance. Entering the state triggers no
 * action.
 */
using UnityEngine;

namespace UIControllers {

    public class DraggableItemsInflatingItemBubbleBehaviour : StateMachineBehaviour {
        static int NextItemBubbleParam;

        static DraggableItemsInflatingItemBubbleBehaviour () {
            NextItemBubbleParam = Animator.StringToHash("Next Item Bubble");
        }

        #region implemented abstract members of StateMachineBehaviour

        public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        
        }

        #endregion
    }
}
