/*
 * Animator state behaviour that, on entering its state, reassigns the reward icon's
 * anchoredPosition to its own current value.
 */
namespace UIControllers
{
    using UnityEngine;
    using UnityEngine.UI;


    public class GlobalQuestsMapRewardTimeoutBehaviour: StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            var icon = animator.GetComponentInChildren<GlobalQuestsMapRewardUIController>().Icon;
            icon.rectTransform.anchoredPosition = icon.rectTransform.anchoredPosition;
        }
    }
}
