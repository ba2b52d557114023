/*
 * Shared base for tutorial dialogs over draggable items: a tap shows the tutorial hand, and a drag
 * closes the dialog and swaps in the gesture context given by the TGestureContext type parameter.
 * Both dependencies are resolved lazily on first use.
 */
using System;
using Controllers;
using Lazy;
using Models;
using UnityEngine;

namespace UIControllers
{
    public abstract class TutorialDraggableItemsUIController<TController, TGestureContext> : 
                DraggableItemsUIController<TController>,
                ITutorialDraggableItemsUIController
        where TController : class, IAbstractObjectController
        where TGestureContext : Controllers.GesturesContext
    {
        private Lazy.LazyDependency<GesturesContextManager> _gesturesContextManager = new Lazy.LazyDependency<GesturesContextManager>();
        private Lazy.LazyDependency<TGestureContext> _gestureContext = new Lazy.LazyDependency<TGestureContext>();

        protected GesturesContextManager gesturesContextManager
        {
            get { return _gesturesContextManager.Force; }
        }

        protected TGestureContext gestureContext
        {
            get { return _gestureContext.Force; }
        }

        public Transform TutorialHand;

        public void displayTutorialHand()
        {
            TutorialHand.gameObject.SetActive(true);
        }

        public void tapped()
        {
            displayTutorialHand();
        }

        public void dragged()
        {
            hide();
            // hide runs first, then the gestures context manager replaces the current context with
            // the lazily resolved TGestureContext instance.
            gesturesContextManager.replaceContext(gestureContext);
        }
    }
}
