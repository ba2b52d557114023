/*
 * Entering the stand state starts the inactivity timer and restores full scale. Leaving it stops
 * the timer.
 */
using UnityEngine;
using Controllers;

public class PrinceStandBehaviour : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponentInParent<PrinceController>().inactivity();
        animator.transform.parent.localScale = Vector3.one;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponentInParent<PrinceController>().activity();
    }
}
