/*
 * When its animator state is entered, schedules the income's destination to hide after 3 seconds
 * and destroys the income.
 */
using UnityEngine;


namespace UIControllers
{
	public class ResourceHeapIncomeDestroyBehaviour : StateMachineBehaviour
	{
		public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
			ResourceHeapIncomeUIController resourceHeapIncomeUIController = animator.GetComponent < ResourceHeapIncomeUIController >();

			resourceHeapIncomeUIController.Destination.delayedHide(3f);
			resourceHeapIncomeUIController.destroy();
		}
	}
}
