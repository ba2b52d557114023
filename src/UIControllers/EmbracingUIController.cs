/*
 * Sizes and centers a UI panel over an object's screen rectangle so that it surrounds the object.
 * align() measures the diagonal of the object's ScreenRect in local space and uses it as the panel
 * size, with MinSize as a floor. When SelfAlignable is set, show() subscribes to camera-move
 * events so the panel re-aligns; hide() and OnDestroy unsubscribe. The displayed flag keeps
 * repeated show or hide calls from adding or removing the handler twice.
 */
using System;
using Controllers;
using Events;
using IoC;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UIComponents;
using Utils;


namespace UIControllers {

    public class EmbracingUIControllerExpcetion : Exception {
        public EmbracingUIControllerExpcetion (string message) : base(message) { }
    }

    public abstract class EmbracingUIController<TController> : ObjectUIController<TController>, IEmbracingUIController
        where TController : class, IAbstractObjectController {
        /// <summary>
        /// Lower bound in local units for the panel size, so tiny or distant objects still get a
        /// usable panel. Subclasses may override it.
        /// </summary>
        protected virtual float MinSize { get { return 200f; } }
        public bool SelfAlignable = false;   // Makes controller use camera movements
        GameObject toDestroyOnHide = null;
        bool displayed = false;

        protected void align () {
            align(ObjectController);
        }

        public void align (TController controller) {
            Rect cornersRect = controller.ScreenRect;
            RectTransform ThisRectTransform = (RectTransform)transform;
            // The rectangle size is treated as a vector and measured in this transform's local
            // space, so panel scaling is taken into account.
            Vector2 inverseTransformedVector = transform.InverseTransformVector(cornersRect.size);
            // The diagonal is used so the panel covers the whole rectangle. A 300×400 rect gives
            // 500, which is then raised to MinSize if it is smaller.
            float distance = Mathf.Sqrt(Mathf.Pow(
                inverseTransformedVector.x, 2) + Mathf.Pow(inverseTransformedVector.y, 2));
            AspectRatioFitter fitter = GetComponentInChildren<AspectRatioFitter>();
            if (fitter != null) {
                // With an AspectRatioFitter only the controlling axis is set and the fitter
                // derives the other. Any other aspect mode throws.
                switch (fitter.aspectMode) {
                    case AspectRatioFitter.AspectMode.HeightControlsWidth:
                        ThisRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Max(distance, MinSize));
                    break;
                    case AspectRatioFitter.AspectMode.WidthControlsHeight:
                        ThisRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Max(distance, MinSize));
                    break;
                    default:
                    throw new EmbracingUIControllerExpcetion("Unsupported aspectMode");
                }
            } else {
                // Without a fitter both axes get the same value, which makes the panel a square of
                // the diagonal.
                ThisRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Max(distance, MinSize));
                ThisRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Max(distance, MinSize));
            }
            ThisRectTransform.position = cornersRect.center;
        }

        public override void show (IWithUIStack objectController) {
            base.show(objectController);
            align();
            // The handler is subscribed only on the first show, so calling show again while
            // displayed does not add it twice.
            if (SelfAlignable && !displayed) {
                GameEvents.Camera[CameraEventType.Moved] += cameraMovedHandler;
            }
            displayed = true;
        }

        public override void hide () {
            hide(false);
            // The handler is removed only if the panel was displayed, which matches the
            // subscription made in show.
            if (SelfAlignable && displayed) {
                GameEvents.Camera[CameraEventType.Moved] -= cameraMovedHandler;
            }
            displayed = false;
            if (toDestroyOnHide != null) {
                Destroy(toDestroyOnHide);
            }
        }

        protected override void OnDestroy () {
            base.OnDestroy();
            // Unsubscribes whether or not the panel is displayed at destruction time.
            if (SelfAlignable) {
                GameEvents.Camera[CameraEventType.Moved] -= cameraMovedHandler;
            }
        }

        void cameraMovedHandler () {
            align();
        }

        /// <summary>
        /// Returns this same instance rather than a copy.
        /// </summary>
        public override IAbstractObjectUIController Clone {
            get { return this; }
        }
    }
}
