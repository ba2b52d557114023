/*
 * Animator state behaviour for garbage; its OnStateEnter override takes no action.
 */
using UnityEngine;

namespace Controllers
{
    public class GarbageFullyChoppedBehaviour : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            
        }

    }
}
