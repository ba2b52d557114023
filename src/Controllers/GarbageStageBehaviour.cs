/*
 * Animator state behaviour for garbage; both its state-enter and state-exit overrides take no
 * action.
 */
using UnityEngine;

namespace Controllers
{
    public class GarbageStageBehaviour : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
         
        }
    }
}
