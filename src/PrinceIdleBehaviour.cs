/*
 * On entering idle, picks a random Idle Variant from 0 to 6 using the remainder of a number in
 * 0..999 divided by 7.
 */
using UnityEngine;
using Controllers;

public class PrinceIdleBehaviour : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger(PrinceController.IdleVariantParam
            , UnityEngine.Random.Range(0, 1000) % 7);
    }
}
