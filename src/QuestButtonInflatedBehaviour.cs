/*
 * On entering this animator state, asks the QuestOwnerUIController on this object or a parent to
 * inflate its next quest icon.
 */
using UnityEngine;

public class QuestButtonInflatedBehaviour : StateMachineBehaviour 
{
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.GetComponentInParent<UIControllers.QuestOwnerUIController>().inflateNextQuestIcon();
	}
}
