/*
 * Animator state behaviour for garbage; its state-enter callback performs no work.
 */
using UnityEngine;

namespace Controllers
{
    public class GarbageStageABehaviour : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {

        }
    }
}
