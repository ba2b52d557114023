/*
 * Runs the state that plays the planet camera animation backward toward the space view. On entry
 * it sets SpeedParam to -1, asks the registered INearestLocationPicker for a location, stores a
 * yaw facing it and locks the UI. Each update turns XAxisRotator toward that yaw more strongly as
 * time runs back, and once normalized time reaches 0 it sets the trigger for the space view. The
 * UI is unlocked on exit. Of the two pickers, the default asks the planet view for its nearest
 * location, and the other returns one fixed location by id.
 */
using UnityEngine;
using Utils;
using Controllers;
using System;
using IoC;
using Lazy;
using UIControllers;

namespace PrinceCamera
{
    public class CameraToSpaceViewTransitionBehaviour : StateMachineBehaviour
    {
        private LazyDependency<CameraPlanetView> _cameraPlanetView = new LazyDependency<CameraPlanetView>();
        protected CameraPlanetView cameraPlanetView { get { return _cameraPlanetView.Force; } }

        private LazyDependency<UILockerController> _UILockerController = new LazyDependency<UILockerController>();
        protected UILockerController UILockerController { get { return _UILockerController.Force; } }

        private Lazy.ActionLazy buildUp;

        private Quaternion targetRotation;

        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.SetFloat(CameraAnimatorParams.SpeedParam, -1);
  
            var nearestLocation = IoCContainer.Resolve<INearestLocationPicker>().pickNearestLocation();
            // Adds 180 degrees so the camera ends up facing the location, as CameraSpaceView does.
            targetRotation = Quaternion.Euler(new Vector3(0f, nearestLocation.eulerAngles.y + 180f, 0f));

            UILockerController.GlobalLock();
        }

        override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Normalized time falls because the speed is -1, so reaching 0 or below means the
            // reversed animation is done.
            if (stateInfo.normalizedTime <= 0){
                animator.SetTrigger(CameraAnimatorParams.ToSpaceViewParam);
            } else 
            {
                // With OvercomeScale 1, time 0.75 gives a factor of 0.25 and time 0.25 gives 0.75,
                // so the turn tightens as time approaches 0. Times above OvercomeScale give a
                // negative factor, which Slerp clamps to 0, leaving the rotation unchanged.
                var factor = (cameraPlanetView.OvercomeScale - stateInfo.normalizedTime) / cameraPlanetView.OvercomeScale;
                cameraPlanetView.XAxisRotator.rotation = Quaternion.Slerp(
                    cameraPlanetView.XAxisRotator.rotation,
                    targetRotation,
                    factor 
                );
            }
        }

        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            UILockerController.Unlock();
        }
            
        public interface INearestLocationPicker
        {
            Transform pickNearestLocation();
        }        
            
        public class DefaultNearestLocationPicker: INearestLocationPicker
        {
            private LazyDependency<CameraPlanetView> _cameraPlanetView = new LazyDependency<CameraPlanetView>();
            protected CameraPlanetView cameraPlanetView { get { return _cameraPlanetView.Force; } }

            /// <summary>
            /// Created on the first getInstance call and reused afterwards.
            /// </summary>
            private static DefaultNearestLocationPicker instance;
            
            public Transform pickNearestLocation()
            {
                return cameraPlanetView.findNearestLocation();
            }

            public static DefaultNearestLocationPicker getInstance()
            {
                if (instance == null)
                    instance = new DefaultNearestLocationPicker();
                return instance;
            }
        }
            
        
        /// <summary>
        /// Always picks the location with the given id from WorldController, whatever the camera's
        /// current orientation.
        /// </summary>
        public class NeededLocationPicker: INearestLocationPicker
        {
            private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
            protected WorldController worldController { get { return _worldController.Force; } }

            private int neededLocationId;
            public NeededLocationPicker(int neededLocationId)
            {
                this.neededLocationId = neededLocationId;
            }
            
            public Transform pickNearestLocation()
            {

                return worldController.getLocation(neededLocationId).transform;
            }
        }   
    }
}
