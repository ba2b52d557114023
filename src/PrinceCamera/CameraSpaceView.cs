/*
 * Controls the far space camera by rotating this object's own transform. Horizontal pans turn it
 * about the vertical axis and vertical pans tilt it. A flick, or the end of a pan, picks the
 * nearest location and sets a destination that Update eases toward. Pinching out or tapping sets
 * the trigger that moves the animator to the planet view. OnEnter takes its yaw from the planet
 * view, and OnExit hands its rotation back to the planet view with the pitch reset, so orientation
 * carries across both transitions.
 */
using Lazy;
using Controllers;
using TouchScript.Gestures;
using UnityEngine;
using System.Collections;
using IoC;

namespace PrinceCamera
{
    public class CameraSpaceView : CameraBaseView {

        private LazyDependency<CameraPlanetView> _cameraPlanetView = new LazyDependency<CameraPlanetView>();
        protected CameraPlanetView cameraPlanetView { get { return _cameraPlanetView.Force; } }

        /// <summary>
        /// Set by a horizontal flick and cleared by every pan step, so the delayed pan-completion
        /// logic knows a flick has already chosen a destination.
        /// </summary>
        private bool flickRecognized;

        private Quaternion destinationRotation;

        /// <summary>
        /// While true, Update eases toward destinationRotation and fires the moved event each
        /// frame.
        /// </summary>
        private bool rotating;

        public float HorizontalAngle = 360;
        public float VerticalAngle = 10;
        public float VerticalGestureHalfAngle = 20;

        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance<CameraSpaceView>(this);
            // The default picker makes CameraToSpaceViewTransitionBehaviour aim at the location
            // the planet view reports as nearest.
            IoCContainer.RegisterInstance<CameraToSpaceViewTransitionBehaviour.INearestLocationPicker>(CameraToSpaceViewTransitionBehaviour.DefaultNearestLocationPicker.getInstance());
        }

        protected void Update()
        {
            if (rotating) {
                // Snaps when within 0.2 degrees. Otherwise it closes Time.deltaTime * 7 of the
                // remaining angle, about 12% per frame at 60 frames per second.
                if (Quaternion.Angle(transform.localRotation, destinationRotation) < 0.2f) {
                    transform.rotation = destinationRotation;
                    rotating = false;
                } else {
                    transform.rotation = Quaternion.Slerp(transform.rotation, destinationRotation, Time.deltaTime * 7);
                }
                fireCameraMovedEvent();
            }
        }

        /// <summary>
        /// Waits one frame, so a flick delivered for the same gesture has already set
        /// flickRecognized and its destination is kept.
        /// </summary>
        IEnumerator latePanCompletedHandler()
        {
            yield return null;
            
            if (!flickRecognized) {
                CurrenLocation = findNearestLocation();
                if (CurrenLocation != null)
                {
                    // Adds 180 degrees to the location's yaw so the camera faces it.
                    destinationRotation = Quaternion.Euler(new Vector3(0f, CurrenLocation.eulerAngles.y + 180f, 0f));
                    rotating = true;
                }
            }
        }

        /// <summary>
        /// Measures the vector's angle from the positive x axis, folded into 0..180, and counts it
        /// as vertical within VerticalGestureHalfAngle of 90. With 20, (0.1, 1) at about 84 degrees
        /// is vertical, and (1, 1) at 45 is not.
        /// </summary>
        bool isVerticalGestureVector(Vector2 vector)
        {
            var angleToOy = Mathf.Abs(Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg);

            return 90 - VerticalGestureHalfAngle < angleToOy && angleToOy < 90 + VerticalGestureHalfAngle;
        }

        public void panCompletedHandler(ScreenTransformGesture pan)
        {
            StartCoroutine(latePanCompletedHandler());
        }

        public void flickedHandler(FlickGesture flick)
        {
            if (!isVerticalGestureVector(flick.ScreenFlickVector)) {
                flickRecognized = true;
                // Unlike the pan-completion path, the flick path passes true to
                // findNearestLocation.
                CurrenLocation = findNearestLocation(true);
                if (CurrenLocation != null)
                {
                    destinationRotation = Quaternion.Euler(new Vector3(0f, CurrenLocation.eulerAngles.y + 180f, 0f));
                    rotating = true;
                }
            }
        }

        public void pannedHandler(ScreenTransformGesture pan)
        {
            var gestureVector = pan.NormalizedScreenPosition - pan.PreviousNormalizedScreenPosition;
            flickRecognized = false;

            if (!isVerticalGestureVector(gestureVector)) {
                // For example, with HorizontalAngle 360, a pan across 0.25 of the normalized
                // screen width turns 90 degrees.
                transform.Rotate(Vector3.up, HorizontalAngle * gestureVector.x);
            } else {
                transform.Rotate(Vector3.left, VerticalAngle * gestureVector.y);
            }
            fireCameraMovedEvent();
        }

        public void scaleHandler(ScreenTransformGesture scale)
        {
            if (scale.DeltaScale > 1)
            {
                toPlanetView();
            }
        }

        public void tappedHandler(TapGesture tap)
        {
            toPlanetView();
        }

        public override void OnEnter()
        {
            // Keeps only the world yaw of XAxisRotator, dropping the pitch.
            transform.rotation = Quaternion.Euler(new Vector3(0f, cameraPlanetView.XAxisRotator.rotation.eulerAngles.y, 0f));
            Events.GameEvents.Camera[Events.CameraEventType.SpaceViewEnter].fire();
        }

        public override void OnExit()
        {
            // Gives the planet view this yaw and zeroes its pitch, so the planet view starts level
            // and facing the same way.
            cameraPlanetView.transform.localRotation = transform.localRotation;
            cameraPlanetView.XAxisRotator.transform.localRotation = Quaternion.identity;
        }

        public void toPlanetView()
        {
            cameraAnimator.SetTrigger(CameraAnimatorParams.ToPlanetViewParam);
        }

        /// <summary>
        /// Setting PlanetViewSpeed to 1 before the trigger makes CameraPlanetViewBehaviour play its
        /// state through and hold its entry logic until the animation ends.
        /// </summary>
        public void toMaxPlanetViewZoom()
        {
            cameraAnimator.SetFloat(CameraAnimatorParams.PlanetViewSpeed, 1);
            cameraAnimator.SetTrigger(CameraAnimatorParams.ToPlanetViewParam);
        }
    }
}
