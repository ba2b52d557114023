/*
 * Animator state behaviour that, on entering its state, sets the "Speed Factor" float to a random
 * value from 0.5 to 1.
 */
using UnityEngine;


public class GlobalQuestsCometFlyingFlyBehaviour: StateMachineBehaviour
{
    public static int SpeedFactorParam = Animator.StringToHash("Speed Factor");


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetFloat(SpeedFactorParam, Random.Range(0.5f, 1f));
    }
}
