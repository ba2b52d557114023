/*
 * While the expand state runs, stops the comet effects and grows the prince's parent from zero to
 * full scale following the state's normalized time.
 */
using UnityEngine;
using Controllers;

public class PrinceExpandBehaviour : StateMachineBehaviour
{
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponentInParent<PrinceController>().stopCometParticles();
        // Vector3.Lerp clamps its factor, so the scale stays at one once normalizedTime passes 1.
        animator.transform.parent.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, stateInfo.normalizedTime);
    }
}
