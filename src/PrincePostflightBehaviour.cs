/*
 * Plays the expand-from-comet particles while the postflight state is active and stops them when
 * it ends.
 */
using UnityEngine;
using Controllers;

public class PrincePostflightBehaviour : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponentInParent<PrinceController>().playPostflightParticles();
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponentInParent<PrinceController>().stopPostflightParticles();
    }
}
