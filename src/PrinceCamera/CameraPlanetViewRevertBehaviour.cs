/*
 * On entering the revert state, reads the Scale held by the overcome gesture context, sets
 * SpeedParam to 1 and steps the Animator forward by that amount at once.
 */
using UnityEngine;
using Lazy;
using IoC;

namespace PrinceCamera
{
    public class CameraPlanetViewRevertBehaviour : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            var overcomeGesturesContext = IoCContainer.Resolve<CameraPlanetViewOvercomeGesturesContext>();
            var scale = overcomeGesturesContext.Scale;
            
            animator.SetFloat(CameraAnimatorParams.SpeedParam, 1);
            animator.Update(scale);
        }
    }
}
