/*
 * Animator state behaviour that, on entering its state, tells the reward controller on the same
 * object to fly away.
 */
namespace UIControllers
{
    using UnityEngine;


    public class GlobalQuestsMapRewardFlyAwaybehaviour: StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.GetComponent<GlobalQuestsMapRewardUIController>().flyAway();
        }
    }
}
