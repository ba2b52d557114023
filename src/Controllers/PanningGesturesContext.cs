/*
 * Base for contexts where the player drags a cursor across world objects to act on each one it
 * passes. Every pan step casts a ray from the main camera through the finger on the Layer mask,
 * then hands the TController found on the hit collider or its parents to handleObject, which
 * subclasses override. Ending the pan pops the context. The Cursor sprite is shown while the
 * context is on top, and is hidden, with princeController.postflight, when another context covers
 * it or it is popped.
 */
using System;
using Events;
using IoC;
using Lazy;
using UIControllers;
using UnityDI;
using UnityEngine;

namespace Controllers
{
    public abstract class PanningGesturesContext<TController> : GesturesContext, IPanningGesturesContext where TController : IAbstractObjectController
    {
        private readonly LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>();
        private readonly LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();
        private readonly LazyDependency<PrinceController> _princeController = new LazyDependency<PrinceController>();
        private readonly LazyDependency<CursorUIController> _cursorUIController = new LazyDependency<CursorUIController>();

        public PanGesture Pan;

        /// <summary>
        /// Layer mask for the raycast; each subclass picks which objects can be hit.
        /// </summary>
        protected abstract int Layer { get; }

        /// <summary>
        /// Name passed to the cursor display for this context.
        /// </summary>
        protected abstract string Cursor { get; }
        
        protected GesturesContextManager gesturesContextManager
        {
            get { return _gesturesContextManager.Force; }
        }

        protected SpritesLoader spritesLoader
        {
            get { return _spritesLoader.Force; }
        }

        protected PrinceController princeController
        {
            get { return _princeController.Force; }
        }

        protected CursorUIController cursorUIController
        {
            get { return _cursorUIController.Force; }
        }

        protected PanningGesturesContext()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            Loggable = false;
        }

        protected override void subscribe()
        {
            base.subscribe();
            Pan.Transformed += pannedHandler;
            Pan.TransformCompleted += panCompletedHandler;
        }

        protected override void unsubscribe()
        {
            base.unsubscribe();
            Pan.Transformed -= pannedHandler;
            Pan.TransformCompleted -= panCompletedHandler;
        }

        /// <summary>
        /// Gets null when no TController sits on the hit collider or its parents.
        /// </summary>
        protected virtual void handleObject(TController objectController)
        {
        }

        public override void OnPushed()
        {
            Log("OnPushed", Color.green);
            cursorUIController.display(Pan, Cursor);
            base.OnPushed();
        }

        public override void OnBubbled()
        {
            Log("OnBubbled", Color.green);
            base.OnBubbled();
            cursorUIController.display(Pan, Cursor);
        }

        public override void OnDeepen(GesturesContext deepenByContext)
        {
            Log("OnDeepen " + deepenByContext, Color.green);
            base.OnDeepen(deepenByContext);
            cursorUIController.hide();
            princeController.postflight();
        }

        public override void OnPopped(GesturesContext popByContext)
        {
            Log("OnPoped", Color.green);
            base.OnPopped(popByContext);
            cursorUIController.hide();
            princeController.postflight();
        }

        private void pannedHandler(object sender, EventArgs e)
        {
            Ray ray = Camera.main.ScreenPointToRay(Pan.ScreenPosition);
            RaycastHit hitInfo;

            if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, Layer))
            {
                handleObject(hitInfo.collider.GetComponentInParent<TController>());
            }
        }

        private void panCompletedHandler(object sender, EventArgs e)
        {
            // Ending the drag always pops this context, whether or not anything was hit.
            gesturesContextManager.popContext();
        }
    }
}
