/*
 * Tutorial tap step for seedbeds that moves the camera and the focus to the tapped seedbed. A tap
 * tells the previously focused seedbed that it lost focus, stores the new one in FocusedSeedbed,
 * asks the camera view to focus on it and then runs the base tap handling. When the camera later
 * raises its Focused event, the stored seedbed is told it is focused. handleController is sealed,
 * so subclasses change the tap through internalHandleController.
 */
using Events;
using PrinceCamera;
using UnityDI;
using UnityEngine;

namespace Controllers
{
    public abstract class TutorialSeedbedGestureContext : TutorialBaseGestureContext<SeedbedController>
    {
        public SeedbedController FocusedSeedbed { get; protected set; }

        [Dependency]
        public CameraPlanetView CameraPlanetView { protected get; set; }

        protected override void subscribe()
        {
            base.subscribe();
            GameEvents.Camera[CameraEventType.Focused] += HandleCameraFocused;
        }

        protected override void unsubscribe()
        {
            base.unsubscribe();
            GameEvents.Camera[CameraEventType.Focused] -= HandleCameraFocused;
        }

        protected virtual void internalHandleController(SeedbedController controller)
        {
            if (FocusedSeedbed != null)
            {
                FocusedSeedbed.Interactor.OnLostFocus();
            }

            FocusedSeedbed = controller;
            CameraPlanetView.focusOnObject(controller);
            base.handleController(controller);

        }

        protected sealed override void handleController(SeedbedController controller)
        {
            internalHandleController(controller);
        }

        protected virtual void HandleCameraFocused()
        {
            if (FocusedSeedbed != null)
            {
                FocusedSeedbed.Interactor.OnFocused();
            }
        }

        protected override int Layer
        {
            get { return 2048; }
        }
    }
}
