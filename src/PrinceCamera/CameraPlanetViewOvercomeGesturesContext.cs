/*
 * Scrubs a camera animation with a pinch gesture. OnPushed resets the scale to 1, and each pinch
 * step changes the scale by a damped amount, clamped between CameraPlanetView.OvercomeScale and 1.
 * Setting Scale advances the main camera's Animator by the change in scale and then freezes it, so
 * the animation follows the fingers. Reaching 1 triggers an immediate revert, reaching
 * OvercomeScale triggers success, and ending the pinch triggers an animated revert.
 */
using UnityEngine;

using TouchScript.Gestures;

using Controllers;
using IoC;

namespace PrinceCamera
{
    public class CameraPlanetViewOvercomeGesturesContext : GesturesContext
    {
        #region Gestures
        public ScreenTransformGesture ScaleGesture;
        #endregion

        float scale;
        Animator cameraAnimator;

        [UnityDI.Dependency]
        public CameraPlanetView CameraPlanetView { get; private set; }

        protected override void Awake()
        {
            base.Awake();

            // The Animator is taken from the main camera once in Awake, so the camera needs one by
            // then.
            cameraAnimator = Camera.main.GetComponent<Animator>();
            
            IoCContainer.RegisterInstance<CameraPlanetViewOvercomeGesturesContext>(this);
        }
        
        protected override void subscribe()
        {
            base.subscribe();
            
            ScaleGesture.Transformed += scaledHandler;
            ScaleGesture.TransformCompleted += scaleCompletedHandler;
        }
        
        protected override void unsubscribe	()
        {
            base.unsubscribe();

            ScaleGesture.Transformed -= scaledHandler;
            ScaleGesture.TransformCompleted -= scaleCompletedHandler;
        }
        
        void scaleCompletedHandler(object sender, System.EventArgs e)
        {
            cameraAnimator.SetTrigger(CameraAnimatorParams.AnimatedRevertParam);
        }

        void scaledHandler(object sender, System.EventArgs e)
        {
            // Damps the pinch by ScaleReductionRatio: from scale 1, a DeltaScale of 0.9 with a
            // ratio of 0.5 gives 1 + 1 * (-0.1) * 0.5 = 0.95.
            Scale = Mathf.Clamp(
                scale + scale * (ScaleGesture.DeltaScale - 1) * CameraPlanetView.ScaleReductionRatio,
                CameraPlanetView.OvercomeScale, 1f);
            
            // Exact comparisons work here because Clamp returns the bound itself when the value
            // reaches it.
            if(Scale == 1f)
            {
                cameraAnimator.SetTrigger(CameraAnimatorParams.ImmediateRevertParam);
            }
            else if(Scale == CameraPlanetView.OvercomeScale)
            {
                cameraAnimator.SetTrigger(CameraAnimatorParams.OvercomeSuccessParam);
            }
        }

        public override void OnPushed()
        {
            base.OnPushed();

            // Each push starts the animation from scale 1.
            scale = 1f;
        }
        
        public float Scale
        {
            get { return scale; }
            private set
            {
                // Speed is set to 1 only for this manual Update, which steps the animation by the
                // scale change; setting it back to 0 stops it from playing between gestures.
                cameraAnimator.SetFloat(CameraAnimatorParams.SpeedParam, 1f);
                cameraAnimator.Update(value - scale);
                cameraAnimator.SetFloat(CameraAnimatorParams.SpeedParam, 0f);
                
                scale = value;
            }
        }
    }
}
