/*
 * Animator state behaviour for the planet view that parents the main camera under XAxisRotator,
 * the object carrying the pitch. When the state is entered with PlanetViewSpeed at 1, the
 * animation plays through to full zoom. In that case the UI stays locked, and pushing the gesture
 * context and calling OnEnter are held back until the state's normalized time passes 1. With
 * PlanetViewSpeed at 0, both happen on entry as in the base class.
 */
using UnityEngine;
using Lazy;
using Controllers;
using UIControllers;

namespace PrinceCamera
{
    public class CameraPlanetViewBehaviour : CameraStateBaseBehaviour<GesturesContext, CameraPlanetView>
    {
        private LazyDependency<UILockerController> _UILockerController = new LazyDependency<UILockerController>();
        protected UILockerController UILockerController { get { return _UILockerController.Force; } }

        private bool fireEnterEventOnUpdate;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);

            animator.SetFloat(CameraAnimatorParams.SpeedParam, 0);
            // Runs after base.OnStateEnter and replaces the base class's parenting to the view's
            // own transform.
            Camera.main.transform.SetParent(cameraView.XAxisRotator.transform);
            
            // Read before anything changes it: 1 is set by CameraSpaceView.toMaxPlanetViewZoom,
            // while setScale always leaves it at 0.
            fireEnterEventOnUpdate = animator.GetFloat(CameraAnimatorParams.PlanetViewSpeed) == 1;
            if (fireEnterEventOnUpdate)
            {
                UILockerController.GlobalLock();
            }
        }

        protected override void pushContext(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (animator.GetFloat(CameraAnimatorParams.PlanetViewSpeed) == 0)
            {
                base.pushContext(animator, stateInfo, layerIndex);
            }
        }

        protected override string gestureContextName
        {
            get { return CameraPlanetView.GESTURE_CONTEXT_NAME; }
        }

        protected override void fireOnEnterEvent(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (animator.GetFloat(CameraAnimatorParams.PlanetViewSpeed) == 0)
            {
                base.fireOnEnterEvent(animator, stateInfo, layerIndex);
            }
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (fireEnterEventOnUpdate && stateInfo.normalizedTime > 1)
            {
                fireEnterEventOnUpdate = false;
                UILockerController.Unlock();
                // Zeroed before the two calls below, because both overrides skip their work while
                // PlanetViewSpeed is nonzero.
                animator.SetFloat(CameraAnimatorParams.PlanetViewSpeed, 0);
                pushContext(animator, stateInfo, layerIndex);
                fireOnEnterEvent(animator, stateInfo, layerIndex);
            }
        }
    }
}
