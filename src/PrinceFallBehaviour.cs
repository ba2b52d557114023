/*
 * On entering the Fall state, starts the prince moving and brings back the renderer states
 * recorded earlier.
 */
using UnityEngine;
using Controllers;

public class PrinceFallBehaviour : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var princeController = animator.GetComponentInParent<PrinceController>();
        princeController.prefallComplete();
        
        princeController.restoreRenderersEnabled();
    }
}
