/*
 * When the animator enters the destroy state, the item is returned to the heap's pool and then its
 * resource is passed to the resource-heap controller. Because emitInFlyingHeap runs after release,
 * it reads transform positions that the pool's Release must leave in place.
 */
using IoC;
using UnityEngine;

namespace UIControllers.FallingResourceHeap {

    public class FallingResourceHeapItemUIControllerDestroyBehaviour : StateMachineBehaviour {
        #region implemented abstract members of StateMachineBehaviour

        public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            FallingResourceHeapItemUIController controller = animator.GetComponent<FallingResourceHeapItemUIController>();
            controller.destroy();
            controller.emitInFlyingHeap();
        }

        #endregion
    }
}
