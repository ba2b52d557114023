/*
 * Tutorial steps that come before a drag action. While one is on top, the gestures bank uses a
 * delegate that lets every touch through and every gesture run together, but lets only release
 * gestures begin. The TUIController's tutorial hand is shown on push and again after each release.
 * OnPushed pushes the delegate and OnPopped pops it, so the two calls must stay paired.
 */
using IoC;
using Lazy;
using UIControllers;
using UnityDI;

namespace Controllers
{
    public class TutorialPrePanningActionGestureContextDelegate : TouchScript.IGestureDelegate
    {
        public bool ShouldReceiveTouch(TouchScript.Gestures.Gesture gesture, global::TouchScript.TouchPoint touch)
        {
            return true;
        }

        public bool ShouldBegin(TouchScript.Gestures.Gesture gesture)
        {
            // Any gesture that is not a ReleaseGesture is kept from beginning.
            return gesture is TouchScript.Gestures.ReleaseGesture;
        }

        public bool ShouldRecognizeSimultaneously(TouchScript.Gestures.Gesture first, TouchScript.Gestures.Gesture second)
        {
            return true;
        }
    }

    public abstract class TutorialPrePanningActionGestureContext<TUIController> : GesturesContext
        where TUIController : ITutorialDraggableItemsUIController
    {
        /// <summary>
        /// Created in Awake, so it is null until then.
        /// </summary>
        protected LazyDependency<TUIController> UIController;

        public TouchScript.Gestures.ReleaseGesture Release;

        protected TutorialPrePanningActionGestureContext()
        {
        }

        /// <summary>
        /// Filled in by the dependency injector; used to push and pop the gesture delegate.
        /// </summary>
        [Dependency]
        public GesturesBankController GesturesBankController { protected get; set; }

        protected override void Awake()
        {
            base.Awake();

            UIController = new LazyDependency<TUIController>();
        }

        public override void OnPushed()
        {
            base.OnPushed();
            UIController.Force.displayTutorialHand();
            this.GesturesBankController.pushDelegate(new TutorialPrePanningActionGestureContextDelegate());
        }

        public override void OnPopped(GesturesContext popByContext)
        {
            base.OnPopped(popByContext);
            this.GesturesBankController.popDelegate();
        }

        protected override void subscribe()
        {
            base.subscribe();
            Release.Released += HandleReleased;
        }

        private void HandleReleased(object sender, System.EventArgs e)
        {
            UIController.Force.displayTutorialHand();
        }

        protected override void unsubscribe()
        {
            base.unsubscribe();
            Release.Released -= HandleReleased;
        }
    }
}
