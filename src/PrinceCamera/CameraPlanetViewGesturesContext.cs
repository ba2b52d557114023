/*
 * Handles touch input while the planet view camera context is active. Gesture handlers are
 * attached in subscribe and detached in unsubscribe; pan, scale, flick and press are forwarded to
 * CameraPlanetView. A tap is resolved by raycasts against layer masks: a resource heap is tapped,
 * an object is focused, or an empty spot gets a tap marker and a prince flight to a usable cell.
 * Focusing subscribes once to the camera's Focused and FocusCanceled events, tracked through the
 * focus field; on Focused it may push the object focus context. A long press on a movable
 * purchasable object pushes the pre-arrangement context.
 */
using System;

using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Layers;

using Events;
using Grid;
using Models;
using Lazy;
using IoC;

using Controllers;
using UIControllers;

namespace PrinceCamera
{
	public class CameraPlanetViewGesturesContext : GesturesContext
	{
		/// <summary>
		/// Object the camera is flying to. It is non-null only while a Focused or FocusCanceled
		/// event is awaited, and that also means the camera handlers are subscribed.
		/// </summary>
		public IAbstractObjectController focus;

		#region Gestures
		public FlickGesture     Flick;
		public PressGesture     Press;
		public LongPressGesture LongPress;
		public Controllers.PanGesture   Pan;
		public Controllers.ScaleGesture Scale;
		public TapGesture       Tap;
		#endregion
		
		/// <summary>
		/// Each dependency is resolved on first access through its Force property.
		/// </summary>
		private LazyDependency<ITapVisualizer>                _tapVisualizer                = new LazyDependency<ITapVisualizer>               ();
		private LazyDependency<GesturesContextManager>        _gesturesContextManager       = new LazyDependency<GesturesContextManager>       ();
		private LazyDependency<ObjectPreArrangementGesturesContext> _objectPreArrangementGesturesContext 
		                     = new LazyDependency<ObjectPreArrangementGesturesContext>        ();
		private LazyDependency<ObjectFocusGesturesContext> _objectFocusGesturesContext
		                    = new LazyDependency<ObjectFocusGesturesContext>                  ();
		private LazyDependency<CameraPlanetView>              _cameraPlanetView             = new LazyDependency<CameraPlanetView>             ();
		private LazyDependency<WorldController>               _worldController              = new LazyDependency<WorldController>              ();
		private LazyDependency<IGrid>                         _grid                         = new LazyDependency<IGrid>                        ();
		private LazyDependency<PrinceController>              _princeController             = new LazyDependency<PrinceController>             ();

		protected ITapVisualizer                tapVisualizer                { get { return _tapVisualizer.Force; } }
		protected GesturesContextManager        gesturesContextManager       { get { return _gesturesContextManager.Force; } }
		protected ObjectPreArrangementGesturesContext objectPreArrangementGesturesContext 
			                                    { get { return _objectPreArrangementGesturesContext.Force; } }
		protected ObjectFocusGesturesContext    objectFocusGesturesContext   { get { return _objectFocusGesturesContext.Force; } }
		protected CameraPlanetView              cameraPlanetView             { get { return _cameraPlanetView.Force; } }
		protected WorldController               worldController              { get { return _worldController.Force; } }
		protected IGrid                         grid                         { get { return _grid.Force; } }
		protected PrinceController              princeController             { get { return _princeController.Force; } }

    	protected override void Awake()
    	{
    		base.Awake();
			// Registered twice: once by concrete type and once as a named GesturesContext.
			IoCContainer.RegisterInstance<CameraPlanetViewGesturesContext>(this);
			IoCContainer.RegisterInstance<GesturesContext, CameraPlanetViewGesturesContext>(this, "Camera Planet View Gesture Context");
			Loggable = true;
		}
		
		/// <summary>
		/// Must attach exactly the handlers that unsubscribe detaches, so no handler fires while
		/// the context is inactive.
		/// </summary>
		protected override void subscribe()
		{
			base.subscribe();

			Flick.Flicked           += flickedHandler;
			Press.Pressed           += pressedHandler;
			LongPress.LongPressed   += longPressedHandler;
			Pan.TransformStarted    += panStartedHandler;
			Pan.Transformed         += pannedHandler;
			Pan.TransformCompleted  += panCompletedHandler;
			Scale.Transformed       += scaledHandler;
			Scale.TransformCompleted+= scaleCompletedHandler;
			Tap.Tapped              += tappedHandler;
		}

		protected override void unsubscribe	()
		{
			base.unsubscribe();

			Flick.Flicked           -= flickedHandler;
			Press.Pressed           -= pressedHandler;
			LongPress.LongPressed   -= longPressedHandler;
			Pan.TransformStarted    -= panStartedHandler;
			Pan.Transformed         -= pannedHandler;
			Pan.TransformCompleted  -= panCompletedHandler;
			Scale.Transformed       -= scaledHandler;
			Scale.TransformCompleted-= scaleCompletedHandler;
			Tap.Tapped              -= tappedHandler;
		}

		/// <summary>
		/// Detaches both camera handlers first, making each focus flight a one-shot; clearing focus
		/// at the end lets the next focusOnObject subscribe again.
		/// </summary>
		void HandleCameraFocused ()
		{
			GameEvents.Camera[CameraEventType.Focused] -= HandleCameraFocused;
			GameEvents.Camera[CameraEventType.FocusCanceled] -= HandleCameraFocusCanceled;

			// Only objects that ask to stay in focus switch input to the object focus context; the
			// target is set right after the push.
			if (focus.Interactor.KeepInFocus) {
				gesturesContextManager.pushContext(objectFocusGesturesContext);
				objectFocusGesturesContext.Focus = focus;
			}
			focus.Interactor.OnFocused();

			this.focus = null;
		}

		/// <summary>
		/// A canceled flight only clears the target; the interactor is not notified.
		/// </summary>
		void HandleCameraFocusCanceled ()
		{
			GameEvents.Camera[CameraEventType.Focused] -= HandleCameraFocused;
			GameEvents.Camera[CameraEventType.FocusCanceled] -= HandleCameraFocusCanceled;
			
			focus = null;
		}

		private void tappedHandler(object sender, EventArgs e)
		{
			Ray touchRay = Camera.main.ScreenPointToRay(Tap.ScreenPosition);
			RaycastHit hitInfo;
			// allowFlightInstantly ends up false only when a focusable object was tapped, and
			// showTapVisualizer only when nothing was hit.
			bool allowFlightInstantly = true;
			bool showTapVisualizer    = false;

			// resource heap
			if(Physics.Raycast(touchRay, out hitInfo, Mathf.Infinity, 8192))
			{
				// The first mask is checked before any object mask, so a heap in front takes
				// priority and the object raycasts are skipped.
				hitInfo.collider.GetComponentInParent<ResourceHeapUIController>().tapped();
			}
			else
			{
				IAbstractObjectController objectController = null;
				// The second mask is tried only when the first misses, because || stops at the
				// first hit.
				if(Physics.Raycast(touchRay, out hitInfo, Mathf.Infinity, 262144) ||
				   Physics.Raycast(touchRay, out hitInfo, Mathf.Infinity, 12099072))
				{
					objectController = hitInfo.collider.GetComponentInParent<IAbstractObjectController>();
				}
				
				if(objectController != null)
				{
					// A focusable object suppresses postflight because the camera will fly to it
					// instead.
					allowFlightInstantly = ! objectController.Interactor.Focusable;
					focusOnObject(objectController);
				}
				else
				{
					tapVisualizer.visualize(Tap.ScreenPosition);
					showTapVisualizer = true;
				}
			}
			
			if(showTapVisualizer)
			{
				// When screenToPosition throws WorldControllerException, the tap only shows the
				// marker and the prince does not fly.
				try
				{
					Position targetPosition = worldController.screenToPosition(Tap.ScreenPosition);
					// The prince flies only to a cell the location reports as usable.
					if(worldController.getLocation(targetPosition.Location).isCellUsable(targetPosition.X, targetPosition.Y))
					{
						princeController.FlyToPosition(targetPosition);
					}
				}
				catch(WorldControllerException){}
			}
			else if(allowFlightInstantly)
			{
				// Reached after tapping a heap or a non-focusable object.
				princeController.postflight();
			}
		}
		
		/// <summary>
		/// OnTapped is called for every object; only focusable ones also start a camera flight.
		/// </summary>
		public void focusOnObject (IAbstractObjectController objectController)
		{
			if(objectController.Interactor.Focusable)
			{
				objectController.Interactor.OnTapped();
				
				// Subscribing only while no flight is pending keeps a single pair of camera
				// handlers even when several objects are tapped in turn.
				if(focus == null)
    			{
	    			GameEvents.Camera[CameraEventType.Focused] += HandleCameraFocused;
					GameEvents.Camera[CameraEventType.FocusCanceled] += HandleCameraFocusCanceled;
    			}
    			
    			// Tapping the current target again does not restart the flight, while tapping
    			// another object retargets the camera and keeps the existing subscription.
    			if(focus != objectController)
    			{
	    			focus = objectController;
	    			cameraPlanetView.focusOnObject (objectController);
    			}
			}
			else
			{
				objectController.Interactor.OnTapped();
			}
		}
		

		void scaledHandler(object sender, System.EventArgs e)
		{
			cameraPlanetView.scaledHandler(Scale, true);
		}
		
		void panStartedHandler(object sender, System.EventArgs e)
		{
			// Long press is disabled while panning so a slow drag cannot start object
			// pre-arrangement; panCompletedHandler restores the default delegate.
			LongPress.Delegate = new LongPressDisabledGestureDelegate();
		}

		void panCompletedHandler(object sender, System.EventArgs e)
		{
			cameraPlanetView.panCompletedHandler(Pan);
			LongPress.Delegate = DefaultGestureDelegate.Instance;
		}

		void scaleCompletedHandler(object sender, System.EventArgs e)
		{
			cameraPlanetView.scaleCompletedHandler(Scale);
		}

		void pannedHandler(object sender, System.EventArgs e)
		{
			cameraPlanetView.pannedHandler(Pan);
		}

		void flickedHandler(object sender, System.EventArgs e)
		{
			cameraPlanetView.flickedHandler(Flick);
		}

		void pressedHandler(object sender, System.EventArgs e)
		{
			cameraPlanetView.pressedHandler(Press);
		}

		void longPressedHandler(object sender, System.EventArgs e)
		{
			Ray touchRay = Camera.main.ScreenPointToRay(LongPress.ScreenPosition);
			RaycastHit hitInfo;
			// Uses its own layer mask, so long press can reach a different set of objects than
			// tap.
			if(Physics.Raycast(touchRay, out hitInfo, Mathf.Infinity, 12098560))
			{
			    IPurchasableObjectController purchasable = hitInfo.collider.GetComponentInParent<IPurchasableObjectController>();
			    // Only purchasable objects whose model allows moving enter pre-arrangement.
			    if(purchasable != null && purchasable.Model.CanMove)
			    {
   					// The pre-arrangement context gets its object and start point before it is
   					// pushed.
   					objectPreArrangementGesturesContext.ObjectController = purchasable;
		            objectPreArrangementGesturesContext.LongPressScreenPosition = LongPress.ScreenPosition;
		            gesturesContextManager.pushContext(objectPreArrangementGesturesContext);
		        }
			}
		}
    }
}
