/*
 * Screen marker used while placing a fertilizer. It registers itself in the IoC container and can
 * be shown only through the overload that takes a screen position. That overload loads the icon
 * for the model's kind and moves the marker to the given point in its parent's space. Accept and
 * refuse actions are passed on to the fertilizer area arrangement gestures context. Clone returns
 * this instance, so callers share the one marker.
 */
using System;
using Controllers;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using IoC;
using Lazy;

namespace UIControllers {

    public class FertilizerAreaUIControllerException : Exception {
        public FertilizerAreaUIControllerException (string message) : base(message) { }
    }

    public class FertilizerAreaUIController : ObjectUIController<FertilizerApplyController> {
        public Image Icon;
        LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>(false);
        protected WorldController worldController {
            get { return _worldController.Force; }
        }
        LazyDependency<FertilizerAreaArrangementGesturesContext> _fertilizerAreaArrangementGesturesContext = new LazyDependency<FertilizerAreaArrangementGesturesContext>(false);
        protected FertilizerAreaArrangementGesturesContext fertilizerAreaArrangementGesturesContext {
            get { return _fertilizerAreaArrangementGesturesContext.Force; }
        }
        LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>(false);
        protected SpritesLoader spritesLoader {
            get { return _spritesLoader.Force; }
        }

        protected override void Awake () {
            base.Awake();
            // Cached here because show reads RectTransform, which is set nowhere else.
            RectTransform = transform as RectTransform;
            IoCContainer.RegisterInstance<FertilizerAreaUIController>(this);
        }

        public override void hide () {
            hide(false);
        }

        public override void show (IWithUIStack controller) {
            // The base show gives no position, so it is blocked to force callers onto the overload
            // below.
            throw new FertilizerAreaUIControllerException("Use void show(IWithUIStack controller, Vector2 screenPosition) instead");
        }

        public void show (IWithUIStack controller, Vector2 screenPosition) {
            // Runs before the sprite load, which reads ObjectController.
            base.show(controller);
            spritesLoader.LoadSpriteToImage(ObjectController.Model.Kind, Icon);
            // The screen position is treated as a world point and converted into the parent's
            // local space. It lines up only where the canvas maps world units to screen pixels.
            RectTransform.anchoredPosition = transform.parent.InverseTransformPoint(screenPosition);
        }

        public override IAbstractObjectUIController Clone {
            get { return this; }
        }

        public RectTransform RectTransform { get; private set; }

        public void arrangementAccepted () {
            fertilizerAreaArrangementGesturesContext.arrangementAccepted();
        }

        public void arrangementRefused () {
            fertilizerAreaArrangementGesturesContext.arrangementRefused();
        }
    }
}
