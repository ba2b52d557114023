/*
 * Base for tutorial steps that accept a tap on one kind of object and refuse taps elsewhere. A tap
 * casts a ray from the main camera on Layer plus one extra mask. The TController is looked for on
 * the hit collider's parents, or failing that through an IconUIController on the collider, and is
 * passed to handleController, whose default calls the object's Interactor.OnTapped. A tap that
 * misses those masks but hits an object on a second mask shows the action_blocked message for it.
 */
using System;
using Lazy;
using UIControllers;
using UnityEngine;

namespace Controllers
{
    public abstract class TutorialBaseGestureContext<TController> : GesturesContext where TController : IAbstractObjectController
    {
        /// <summary>
        /// Created in Awake, so it is null until then.
        /// </summary>
        private LazyDependency<FlyingMessageController> FlyingMessageController;
        public TouchScript.Gestures.TapGesture Tap;

        protected abstract int Layer { get; }

        protected TutorialBaseGestureContext()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            FlyingMessageController = new LazyDependency<FlyingMessageController>();
        }

        protected override void subscribe()
        {
            base.subscribe();
            Tap.Tapped += HandleTapped;
        }

        protected override void unsubscribe()
        {
            base.unsubscribe();
            Tap.Tapped -= HandleTapped;
        }

        protected virtual void handleController(TController controller)
        {
            controller.Interactor.OnTapped();
        }

        private void HandleTapped(object sender, EventArgs e)
        {
            var ray = Camera.main.ScreenPointToRay(Tap.ScreenPosition);
            RaycastHit hitInfo;

            // The extra mask is added to every subclass's Layer, so hits on it count too.
            if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, Layer |
                                                                          262144))
            {
                var controller = hitInfo.collider.GetComponentInParent<TController>();

                // A hit on an icon collider reaches the object through the icon's own parents.
                if (controller == null)
                {
                    var iconController = hitInfo.collider.GetComponent<IconUIController>();
                    if (iconController != null)
                    {
                        controller = iconController.GetComponentInParent<TController>();
                    }
                }

                if (controller != null)
                {
                    handleController(controller);
                }
            }
            else if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, 10223104))
            {
                var controller = hitInfo.collider.GetComponentInParent<IAbstractObjectController>();
                if (controller != null)
                {
                    FlyingMessageController.Force.emit("action_blocked", controller);
                }
            }
        }
    }
}
