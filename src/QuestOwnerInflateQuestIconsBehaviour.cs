/*
 * On entering this animator state, asks the QuestOwnerUIController on the animator's own object,
 * with no parent search, to inflate its next quest icon.
 */
using UnityEngine;

public class QuestOwnerInflateQuestIconsBehaviour : StateMachineBehaviour
{
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.GetComponent<UIControllers.QuestOwnerUIController>().inflateNextQuestIcon();
	}
}
