/*
 * On entering the Flight state, hides the prince by zero scale, shows the comet effects and starts
 * the movement.
 */
using UnityEngine;
using Controllers;

public class PrinceFlightBehaviour : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.transform.parent.localScale = Vector3.zero;
        var princeController = animator.GetComponentInParent<PrinceController>();
        princeController.playCometParticles();
        princeController.preflightComplete();
    }
}
