/*
 * Animator state behaviour that shrinks the animator's parent from full size to zero over the
 * state. Preflight particles on the PrinceController above it start on entry and stop on exit.
 */
using UnityEngine;

public class PrinceCollapseBehaviour : StateMachineBehaviour {

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponentInParent<Controllers.PrinceController>().playPreflightParticles();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Vector3.Lerp clamps its factor, so once normalizedTime passes 1 the scale stays at zero.
        animator.transform.parent.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, stateInfo.normalizedTime);
    }
    
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponentInParent<Controllers.PrinceController>().stopPreflightParticles();
    }
}
