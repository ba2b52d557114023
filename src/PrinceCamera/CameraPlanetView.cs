/*
 * Drives the close-up planet camera: yaw is held on this object's transform and pitch on
 * XAxisRotator, and touch handlers turn pans, flicks and pinches into those rotations or into a
 * zoom value. Pans rotate directly on each gesture step. Flicks, focusing on an object and the
 * snap back after a pan that ended past the pitch band all go through rotate, which runs one
 * rotateCoroutine at a time and records it in currentRotation so that resetRotation, called on any
 * press, can stop it. Zoom is kept in scale, from 0 to 1, and mirrored into the camera Animator by
 * stepping its time; holding at 0 while pinching in starts the move toward the space view. OnEnter
 * and OnExit swap the main camera's far clip plane and reset zoom and rotation state.
 */
using System;
using System.Collections;
using Common;
using Lazy;
using Controllers;
using Events;
using IoC;
using UIControllers;
using UnityEngine;
using Utils;
using Grid;
using System.Collections.Generic;

namespace PrinceCamera
{
    public class CameraPlanetView : CameraBaseView
    {
        public const string STATE = "Planet View";
        public const string GESTURE_CONTEXT_NAME = "Camera Planet View Gesture Context";

        /// <summary>
        /// Degrees of target rotation per unit of flick speed, where speed is normalized screen
        /// distance per second of flick time.
        /// </summary>
        public float flickSpeedToAngle = 13;
        /// <summary>
        /// Extra factor applied only to the horizontal flick component before it becomes yaw.
        /// </summary>
        public float flickXToYSpeed = 0.5f;
        public float flickRotationSpeed = 7;

        /// <summary>
        /// Multiplies the pinch change (DeltaScale - 1) before it is added to scale.
        /// </summary>
        public float ScaleReductionRatio = 1f;
        public float ScrollSmooth = 1;
        /// <summary>
        /// Divisor used by CameraToSpaceViewTransitionBehaviour to turn the reversed animation's
        /// normalized time into the slerp factor for XAxisRotator.
        /// </summary>
        public float OvercomeScale = 1;

        /// <summary>
        /// Pitch band given as raw eulerAngles.x values: anything at or below the top border, or at
        /// or above the bottom border, passes xRotationMatchLimits.
        /// </summary>
        public float XAngleTopBorder = 25;
        public float XAngleBottomBorder = 340; //equals to -20 degrees

        /// <summary>
        /// Applied to Camera.main in OnEnter; the previous value is kept and put back in OnExit.
        /// </summary>
        public float FarClipPlane = 50;

        /// <summary>
        /// Slerp speed used for focusing and for the snap back after a pan ends outside the pitch
        /// band.
        /// </summary>
        public float DefaultRotationSpeed = 20;

        /// <summary>
        /// Holds the pitch, while this object's own transform holds the yaw;
        /// CameraPlanetViewBehaviour parents the main camera under it.
        /// </summary>
        public Transform XAxisRotator;

        /// <summary>
        /// Set only while a rotateCoroutine started by rotate is running; cleared when it finishes,
        /// by resetRotation, and in OnEnter.
        /// </summary>
        private CurrentRotation currentRotation;

        /// <summary>
        /// Zoom in the range 0 to 1, also the reference point for the Animator time steps in
        /// setScale.
        /// </summary>
        private float scale;

        /// <summary>
        /// Pairs the running coroutine with its settings, so resetRotation can stop it and tell
        /// whether a focus was interrupted.
        /// </summary>
        class CurrentRotation
        {
            public Coroutine coroutine;
            public RotationSettings settings;
        }

        private LazyDependency<CameraSpaceView> _cameraSpaceView = new LazyDependency<CameraSpaceView>();
        protected CameraSpaceView cameraSpaceView { get { return _cameraSpaceView.Force; } }

        private LazyDependency<Grid.IGrid> _grid = new LazyDependency<Grid.IGrid>();
        protected Grid.IGrid grid { get { return _grid.Force; } }

        private LazyDependency<TutorialArrowUIController> _tutorialArrowUIController = new LazyDependency<TutorialArrowUIController>();
        protected TutorialArrowUIController tutorialArrowUIController { get { return _tutorialArrowUIController.Force; } }

        protected override void Awake()
        {
            base.Awake();
            
            // Registered so that LazyDependency<CameraPlanetView> in the space view and the
            // transition behaviours resolves to this instance.
            IoCContainer.RegisterInstance<CameraPlanetView>(this);
            
            mainCamera = Camera.main;
        }

        /// <summary>
        /// eulerAngles.x is reported in 0 to 360, so the band wraps through 0: with borders 25 and
        /// 340, a pitch of 30 fails, while 10 and 350 (that is, -10) pass.
        /// </summary>
        bool xRotationMatchLimits(Quaternion rotation)
        {
            return !(XAngleTopBorder < rotation.eulerAngles.x && rotation.eulerAngles.x < XAngleBottomBorder);
        }

        /// <summary>
        /// Used by pannedHandler to measure how far a proposed pitch lies past the band, as the
        /// smaller x-axis angleDiff to either border.
        /// </summary>
        float getNearestXAngleBorderDiff (Quaternion rotation){
            var topBorder = Quaternion.AngleAxis(XAngleTopBorder, Vector3.right);
            var bottomBorder = Quaternion.AngleAxis(XAngleBottomBorder, Vector3.right);

            return Mathf.Min(rotation.angleDiff(topBorder, QuaternionExtractAxis.x), rotation.angleDiff(bottomBorder, QuaternionExtractAxis.x));
        }

        /// <summary>
        /// Returns a rotation inside the band unchanged; otherwise returns the pure x-axis border
        /// rotation that is nearer by angleDiff, dropping any other component of the input.
        /// </summary>
        Quaternion limitXRotation(Quaternion rotation)
        {
            if (xRotationMatchLimits(rotation)) return rotation;

            var topBorder = Quaternion.AngleAxis(XAngleTopBorder, Vector3.right);
            var bottomBorder = Quaternion.AngleAxis(XAngleBottomBorder, Vector3.right);

            return rotation.angleDiff(topBorder, QuaternionExtractAxis.x) < rotation.angleDiff(bottomBorder, QuaternionExtractAxis.x) ? topBorder : bottomBorder;
        }

        protected void fireCameraMovedEvent(bool force)
        {
            fireCameraMovedEvent();
        }

        /// <summary>
        /// Focusing rotations fire Focused when they finish and FocusCanceled when resetRotation
        /// interrupts them; Inertia rotations fire neither.
        /// </summary>
        enum RotationType
        {
            None,
            Inertia,
            Focusing,
        }

        struct PlanetRotations
        {
            public Quaternion x;
            public Quaternion y;
        }
        
        struct RotationSettings
        {
            public RotationType type;
            public float speed;
            /// <summary>
            /// Absolute local rotations to reach; rotate composes its relative inputs onto the
            /// current pose before storing them here.
            /// </summary>
            public PlanetRotations targetRotatations;
        }

        /// <summary>
        /// Runs once per frame. Each unfinished axis slerps toward its target by Time.deltaTime *
        /// speed, easing over that fraction of the remaining angle per frame; for example, speed 20
        /// at 60 frames per second closes about a third. When both axes are within 0.1 degrees, it
        /// snaps exactly, fires the finish events, clears currentRotation and ends.
        /// </summary>
        IEnumerator rotateCoroutine(RotationSettings rotationSettings)
        {
            while (true) {
                var xRotationDone = Quaternion.Angle(XAxisRotator.transform.localRotation, rotationSettings.targetRotatations.x) < 0.1f;
                var yRotationDone = Quaternion.Angle(transform.localRotation, rotationSettings.targetRotatations.y) < 0.1f;

                var rotationDone = xRotationDone && yRotationDone;
                
                if (rotationDone)
                {
                    XAxisRotator.transform.localRotation = rotationSettings.targetRotatations.x;
                    transform.localRotation = rotationSettings.targetRotatations.y;
                    if (rotationSettings.type == RotationType.Focusing)
                    {
                        GameEvents.Camera[CameraEventType.Focused].fire();
                    }
                    worldController.refreshVisibleObjectsList();
                    fireCameraMovedEvent(rotationDone);
                    // Cleared before breaking, so a later resetRotation neither stops a finished
                    // coroutine nor reports a cancelled focus.
                    currentRotation = null;
                    break;
                }
                var deltaTime = Time.deltaTime * rotationSettings.speed;

                if (!yRotationDone)
                    transform.localRotation = Quaternion.Slerp(transform.localRotation, rotationSettings.targetRotatations.y, deltaTime);
                if (!xRotationDone)
                    XAxisRotator.transform.localRotation = Quaternion.Slerp(XAxisRotator.transform.localRotation, rotationSettings.targetRotatations.x, deltaTime);
                
                fireCameraMovedEvent(rotationDone);
                yield return null;
            }
        }

        public float getScale()
        {
            return scale;
        }

        /// <summary>
        /// Scrubs the Animator rather than playing it: speed is set to 1 only for one manual Update
        /// by the difference from the old scale, then back to 0 so the pose stays frozen. For
        /// example, going from 0.2 to 0.5 advances the Animator by 0.3. scale is assigned after the
        /// Update because the step is measured from the old value.
        /// </summary>
        void setScale(float value, bool fireZoomEvent)
        {
            cameraAnimator.SetFloat(CameraAnimatorParams.PlanetViewSpeed, 1);
            cameraAnimator.Update(value - scale);
            cameraAnimator.SetFloat(CameraAnimatorParams.PlanetViewSpeed, 0);
            scale = value;
            worldController.refreshVisibleObjectsList();

            if (fireZoomEvent)
                GameEvents.Camera[CameraEventType.Zoomed].fire();
        }

        public void setScale(float scale)
        {
            setScale(scale, false);
        }

        /// <summary>
        /// DeltaScale 1 means no pinch change; for example, scale 0.5 with DeltaScale 1.1 and ratio
        /// 1 gives 0.6. The sum is clamped to 0..1, and reaching 0 while tryOvercome is set fires
        /// the overcome trigger that starts leaving the planet view.
        /// </summary>
        public void scaledHandler(global::TouchScript.Gestures.ScreenTransformGesture scaleGesture, bool tryOvercome = true)
        {
            setScale(Mathf.Clamp01(scale + (scaleGesture.DeltaScale - 1f) * ScaleReductionRatio), true);
            if (getScale() == 0 && tryOvercome)
            {
                cameraAnimator.SetTrigger(CameraAnimatorParams.TryOvercomeParam);
            }
            fireCameraMovedEvent(true);
        }

        /// <summary>
        /// Sets both triggers together, so the animator passes the overcome step without any
        /// gesture.
        /// </summary>
        public void forceToSpaceViewTransition()
        {
            cameraAnimator.SetTrigger(CameraAnimatorParams.TryOvercomeParam);
            cameraAnimator.SetTrigger(CameraAnimatorParams.OvercomeSuccessParam);   
        }

        /// <summary>
        /// Any touch down stops an ongoing inertia or focus rotation, so the finger takes over.
        /// </summary>
        public void pressedHandler(global::TouchScript.Gestures.PressGesture press)
        {
            tutorialArrowUIController.hide();
            resetRotation();
        }

        public void flickedHandler(global::TouchScript.Gestures.FlickGesture flick)
        {
            // Guards the division below against a zero flick time.
            if (flick.ScreenFlickTime == 0) return;
            
            // Result is in normalized screen units per second. For example, a vertical move of 0.5
            // over 0.25 s gives 2, so with flickSpeedToAngle 13 the pitch target is -26 degrees; a
            // horizontal move of 0.4 over 0.25 s gives 1.6 * 13 * 0.5 = 10.4 degrees of yaw.
            var flickSpeed = (flick.NormalizedScreenPosition - flick.PreviousNormalizedScreenPosition) / (flick.ScreenFlickTime);

            var newRotation = new PlanetRotations {
                x = Quaternion.AngleAxis(-flickSpeedToAngle * flickSpeed.y, Vector3.right),
                y = Quaternion.AngleAxis(flickSpeedToAngle * flickXToYSpeed * flickSpeed.x, Vector3.up)
            };
        
            // These rotations are relative; rotate adds them to the current pose and clamps the
            // pitch.
            rotate(newRotation, flickRotationSpeed, RotationType.Inertia);
        }

        /// <summary>
        /// Casts only against the Planet layer, at any distance, and returns the world hit point,
        /// or null when the ray misses the planet.
        /// </summary>
        Vector3? screenToPlanet(Vector3 screenPoint)
        {
            var ray = Camera.main.ScreenPointToRay(screenPoint);
            var raycastHit = new RaycastHit();
            if (Physics.Raycast(ray, out raycastHit, float.PositiveInfinity, 1<<(int)Layer.Planet)){
                return raycastHit.point;
            }

            return null;
        }

        public void panStartedHandler(global::TouchScript.Gestures.ScreenTransformGesture pan)
        {
        }

        /// <summary>
        /// Both arguments are used as direction vectors from the world origin. It first finds the
        /// yaw that lines up their horizontal projections. It then turns everything so the target
        /// faces Vector3.back, where the remaining mismatch becomes a rotation about the x axis
        /// that serves as the pitch; extract keeps only the named axis part of each FromToRotation.
        /// </summary>
        PlanetRotations getMatchDirectionsRotations(Vector3 directionToMatch, Vector3 directionToMatchWith)
        {
            var eulerRotation = Quaternion.
                FromToRotation(Vector3.ProjectOnPlane(directionToMatch, Vector3.up), Vector3.ProjectOnPlane(directionToMatchWith, Vector3.up))
                .extract(QuaternionExtractAxis.y)
            ;

            var rotateToBack = Quaternion.
                FromToRotation(Vector3.ProjectOnPlane(directionToMatchWith, Vector3.up), Vector3.back)
                .extract(QuaternionExtractAxis.y)
            ;

            return new PlanetRotations {
                x = Quaternion.
                    FromToRotation(rotateToBack * eulerRotation * directionToMatch, rotateToBack * directionToMatchWith)
                    .extract(QuaternionExtractAxis.x)
                ,
                y = eulerRotation,
            };
        }

        /// <summary>
        /// Maps the previous and current finger positions onto the planet surface and rotates so
        /// the surface point follows the finger. If either position misses the planet, nothing
        /// rotates, but the moved event still fires.
        /// </summary>
        public void pannedHandler(global::TouchScript.Gestures.ScreenTransformGesture pan)
        {
            var previousGesturePoint = screenToPlanet(pan.PreviousScreenPosition);
            var gesturePoint = screenToPlanet(pan.ScreenPosition);

            if (previousGesturePoint != null && gesturePoint != null)
            {
                var rotations = getMatchDirectionsRotations((Vector3)gesturePoint, (Vector3)previousGesturePoint);

                transform.localRotation *= rotations.y;

                var newXRotaion = XAxisRotator.transform.localRotation * rotations.x;
                // Past the band, the pitch step is damped by exp(-0.2 * d), where d is the
                // distance to the nearer border, which gives a rubber-band feel: d of 5 keeps
                // about 37% of the step, and d of 10 about 14%.
                if (!xRotationMatchLimits(newXRotaion)) {
                    var deltaXAngle = getNearestXAngleBorderDiff(newXRotaion);
                    newXRotaion = XAxisRotator.transform.localRotation * rotations.x.scaleAlongAxis(QuaternionExtractAxis.x, Mathf.Exp(-deltaXAngle * 0.2f));
                }

                XAxisRotator.transform.localRotation = newXRotaion;
            }
            
            fireCameraMovedEvent(false);
        }

        /// <summary>
        /// Inside the band it only refreshes visible objects. Otherwise it starts an Inertia
        /// rotation whose pitch target rotate clamps back into the band with limitXRotation,
        /// leaving the yaw unchanged.
        /// </summary>
        public void panCompletedHandler(global::TouchScript.Gestures.ScreenTransformGesture pan)
        {
            if (xRotationMatchLimits(XAxisRotator.transform.localRotation))
            {
                worldController.refreshVisibleObjectsList();
                return;
            }
                
            var targRot = new PlanetRotations {
                x = Quaternion.RotateTowards(
                    limitXRotation(XAxisRotator.transform.localRotation),
                    XAxisRotator.transform.localRotation,
                    Mathf.Infinity),
                y = Quaternion.identity,
            };
            rotate(targRot, DefaultRotationSpeed, RotationType.Inertia);
        }

        public void scaleCompletedHandler(global::TouchScript.Gestures.ScreenTransformGesture scale)
        {
            worldController.refreshVisibleObjectsList();
        }

        /// <summary>
        /// scale restarts at 0, the zoomed-out end of its range.
        /// </summary>
        public override void OnEnter()
        {
            farClipPlaneBackup = Camera.main.farClipPlane;
            Camera.main.farClipPlane = FarClipPlane;
            
            scale = 0;
            worldController.refreshLookAtCameraItems();

            GameEvents.Camera[CameraEventType.PlanetViewEnter].fire();

            currentRotation = null;
        }

        public override void OnExit()
        {
            Camera.main.farClipPlane = farClipPlaneBackup;
        }
        
        /// <summary>
        /// Filled by OnEnter and read back by OnExit.
        /// </summary>
        private float farClipPlaneBackup;
        /// <summary>
        /// Cached in Awake and used by focusOnObject for the viewport centre ray.
        /// </summary>
        private Camera mainCamera;

        /// <summary>
        /// Does nothing when the viewport centre misses the planet. Otherwise it finds the object's
        /// world centre on its location's grid and starts a Focusing rotation that moves that point
        /// to where the centre ray hit.
        /// </summary>
        public void focusOnObject(IAbstractObjectController objectController)
        {
            var centerViewportRay = mainCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f));
            var raycastHit = new RaycastHit();
            if (Physics.Raycast(centerViewportRay, out raycastHit, float.PositiveInfinity, 1<<(int)Layer.Planet))
            {
                var objectModel = objectController.Model;
                var objectPosition = objectModel.Position;
                Vector3 objectWorldCenter;
                // The location is the one whose model Index equals the object's Position.Location;
                // grid cells are taken into world space through that location transform's
                // localToWorldMatrix.
                var locationTransform = worldController.Locations.Find(locationController => locationController.Model.Index == objectPosition.Location).transform;
                var objectCenter = locationTransform.localToWorldMatrix;
                // Parity is tested on Size.X only. An even width uses one cell at position plus
                // half the size (X 4, width 2 gives cell 5). An odd width averages that cell with
                // the next one diagonally (X 4, width 3 averages cells 5 and 6).
                if (objectController.Model.Size.X % 2 == 0)
                {
                    var gridCell = grid[objectPosition.X + objectModel.Size.X / 2, objectPosition.Y + objectModel.Size.Y / 2];
                    objectWorldCenter = gridCell.apply(objectCenter);
                }
                else
                {
                    var gridCell1 = grid[objectPosition.X + objectModel.Size.X / 2, objectPosition.Y + objectModel.Size.Y / 2].apply(objectCenter);
                    var gridCell2 = grid[objectPosition.X + objectModel.Size.X / 2 + 1, objectPosition.Y + objectModel.Size.Y / 2 + 1].apply(objectCenter);
                    objectWorldCenter = (gridCell1 + gridCell2) / 2f;
                }
                
                var targRotation = getMatchDirectionsRotations(raycastHit.point, objectWorldCenter);

                rotate(targRotation, DefaultRotationSpeed, RotationType.Focusing);
            }
        }

        /// <summary>
        /// Stops any previous rotation first, so only one rotateCoroutine runs and an interrupted
        /// focus reports FocusCanceled.
        /// </summary>
        void rotate(RotationSettings rotationSettings)
        {
            resetRotation();
            currentRotation = new CurrentRotation();
            currentRotation.settings = rotationSettings;
            currentRotation.coroutine = StartCoroutine(rotateCoroutine(rotationSettings));
        }

        /// <summary>
        /// Turns relative rotations into absolute targets: x is composed onto XAxisRotator and
        /// clamped to the pitch band, and y is composed onto this transform's local rotation.
        /// </summary>
        void rotate(PlanetRotations targetRotations, float speed, RotationType rotationType = RotationType.Inertia)
        {
            var rotationSettings = new RotationSettings();
            rotationSettings.type = rotationType;
            rotationSettings.speed = speed;
            rotationSettings.targetRotatations = new PlanetRotations {
                x = limitXRotation(XAxisRotator.transform.localRotation * targetRotations.x),
                y = transform.localRotation * targetRotations.y,
            };
            rotate(rotationSettings);
        }

        /// <summary>
        /// Does nothing when no rotation is recorded. Otherwise it stops the coroutine, fires
        /// FocusCanceled if a focus was running, and clears the record.
        /// </summary>
        public void resetRotation()
        {
            if (currentRotation != null)
            {
                if (currentRotation.coroutine != null)
                    StopCoroutine(currentRotation.coroutine);
                if (currentRotation.settings.type == RotationType.Focusing)
                {
                    GameEvents.Camera[CameraEventType.FocusCanceled].fire();
                }
                currentRotation = null;
            }
        }
    }
}
