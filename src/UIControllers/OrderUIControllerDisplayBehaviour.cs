/*
 * Animator state behaviour that, on entering its state, applies the queued replacement model of
 * the first OrderUIController found in its children.
 */
using UnityEngine;
using UIControllers;

namespace UIControllers
{
	public class OrderUIControllerDisplayBehaviour : StateMachineBehaviour
	{
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			animator.GetComponentInChildren<OrderUIController>().applyReplaceModel();
		}
	}
}
