/*
 * When the animator enters this state, every active DraggableItemUIController on the animator's
 * object or its children is blown down, which deactivates it.
 */
using UnityEngine;

namespace UIControllers
{
	/// <summary>
	/// Init blowDown method after inflate animation played.
	/// </summary>
	public class DraggableItemsBlowDownItemsBehaviour : StateMachineBehaviour
	{
		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			DraggableItemUIController[] items = animator.transform.GetComponentsInChildren<DraggableItemUIController>();
			for (int i = 0; i < items.Length; i++)
			{
				items[i].blowDown();
			}
		}
	}
}
