/*
 * Keeps a stack of gesture delegates and applies the top one to every Gesture component on the
 * same object. Awake registers the bank in the container, hooks a TouchLayerDelegate onto a
 * FullscreenLayer when one is present, and pushes the default delegate. Pushing sets the new
 * delegate on all gestures. Popping removes the top and reapplies whatever is now on top, or null
 * if the stack is empty. Enabling and disabling only toggle the fullscreen layer, not the gestures
 * themselves.
 */
using System;
using System.Collections.Generic;
using IoC;
using Models;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Layers;
using UIControllers;
using Lazy;
using Logger = Controllers.Logger;
using UnityEngine;

namespace Controllers
{
    public class GesturesBankController: LoggableBehaviour
    {

        private Stack<IGestureDelegate> delegatesStack;
        private Gesture[] gestures;

		FullscreenLayer fullscreenTouchLayer;

        protected override void Awake()
        {
            base.Awake();
            delegatesStack = new Stack<IGestureDelegate>();
            IoCContainer.RegisterInstance(this);
			gestures = this.GetComponents<Gesture>();
			
			Loggable = false;

			fullscreenTouchLayer = this.GetComponent<FullscreenLayer>();
			if(fullscreenTouchLayer != null)
				fullscreenTouchLayer.Delegate = new TouchLayerDelegate();

			// This must come after the gestures are gathered, because the Delegate setter walks
			// that array.
			pushDelegate(DefaultGestureDelegate.Instance);
        }

        protected IGestureDelegate Delegate
        {
			set
			{
	            for (int i = 0; i < gestures.Length; i++)
	            {
	                gestures[i].Delegate = value;
	            }
			}
        }

        public void pushDelegate(IGestureDelegate gestureDelegate)
        {
            Log("pushDelegate " + gestureDelegate);
			
            delegatesStack.Push(gestureDelegate);
            Delegate = gestureDelegate;
        }

        public void popDelegate()
        {
            if (delegatesStack.Count > 0)
            {
                delegatesStack.Pop();
            }

            // Popping the last entry, including the default, leaves every gesture with a null
            // delegate.
            Delegate = peekDelegate();
        }
		
		public IGestureDelegate peekDelegate()
		{
			if (delegatesStack.Count > 0)
            {
                var result = delegatesStack.Peek();
                return result;
            }		
			
			return null;
		}

		protected override Color DefaultLogColor
		{
			get{ return Color.magenta;}
		}

		public void disableAllGestures()
		{
			if(fullscreenTouchLayer != null)
				fullscreenTouchLayer.enabled = false;
		}

		public void enableAllGestures()
		{
			if(fullscreenTouchLayer != null)
				fullscreenTouchLayer.enabled = true;
		}
    }
}
