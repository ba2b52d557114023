/*
 * Transition state into the planet view: the UI is globally locked on entry, with SpeedParam set
 * to 1, and unlocked again on exit.
 */
using UnityEngine;
using Utils;
using Controllers;
using Lazy;
using IoC;
using UIControllers;

namespace PrinceCamera
{
    public class CameraToPlanetViewBehaviour : StateMachineBehaviour
    {
        private LazyDependency<TutorialController> _tutorialController = new LazyDependency<TutorialController>();
        protected TutorialController tutorialController { get { return _tutorialController.Force; } }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            IoCContainer.Resolve<UILockerController>().GlobalLock();
            animator.SetFloat(CameraAnimatorParams.SpeedParam, 1);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            IoCContainer.Resolve<UILockerController>().Unlock();
        }

    }
}
