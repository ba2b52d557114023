/*
 * On entering its animator state, starts the progress bar fill of the QuestRewardUIController
 * found in the animator's parents.
 */
using UnityEngine;

using UIControllers;

public class QuestRewardFillBehaviour : StateMachineBehaviour
{
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.GetComponentInParent <QuestRewardUIController>().StartFillProgressBar();
	}

}
