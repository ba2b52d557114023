/*
 * Shared behaviour for dragging a purchasable object over the world. On push it records the
 * object's start position, detaches it through unbindObject, shows the arrangement grid and moves
 * the object's renderer GameObjects to another layer. On pop it hides the grid and buttons and
 * restores those layers. While active, panning moves the object through
 * worldController.placeObject and a release shows the arrangement buttons. A press that misses the
 * object pushes the planet transition context so the camera can be moved. Subclasses supply
 * registration and what accepting or refusing does.
 */
using System;
using TouchScript.Gestures;
using UnityEngine;
using Utils;
using System.Collections.Generic;

namespace Controllers
{
	public abstract class ObjectArrangementBaseGestureContext : GesturesContext
	{
		#region Dependencies
		private Lazy.LazyDependency <WorldController> _worldController = new Lazy.LazyDependency <WorldController> ();

		protected WorldController worldController { get { return _worldController.Force; } }

		private Lazy.LazyDependency <Grid.IGrid> _grid = new Lazy.LazyDependency <Grid.IGrid> ();
		protected Grid.IGrid grid { get { return _grid.Force; } }


		private Lazy.LazyDependency <ObjectArrangementPlanetTransitionContext> _objectArrangementPlanetTransitionContext = new Lazy.LazyDependency <ObjectArrangementPlanetTransitionContext> ();
		protected ObjectArrangementPlanetTransitionContext objectArrangementPlanetTransitionContext { get { return _objectArrangementPlanetTransitionContext.Force; } }

		private Lazy.LazyDependency <GesturesContextManager> _gesturesContextManager = new Lazy.LazyDependency <GesturesContextManager> ();
		protected GesturesContextManager gesturesContextManager { get { return _gesturesContextManager.Force; } }

		private Lazy.LazyDependency <PrinceCamera.CameraPlanetView> _cameraPlanetView = new Lazy.LazyDependency <PrinceCamera.CameraPlanetView> ();
		protected PrinceCamera.CameraPlanetView cameraPlanetView { get { return _cameraPlanetView.Force; } }

		protected Lazy.LazyDependency <UIControllers.ArrangementPressProgressUIController> ArrangementPressProgressUIController;
		protected Lazy.LazyDependency <UIControllers.ArrangementButtonsUIController> ArrangementButtonsUIController;

		protected Lazy.LazyDependency <ArrangementGridController> ArrangementGridController;

		protected Lazy.LazyDependency <FlyingMessageController> FlyingMessageController;
		#endregion

		protected Camera mainCamera;

		/// <summary>
		/// Rotation passed to screenToPosition and placeObject; reset to identity on every push.
		/// </summary>
		protected Quaternion rotationOffset;

		/// <summary>
		/// Position at push time; subclasses place the object back there when refusing or when it
		/// cannot be bound.
		/// </summary>
		protected Models.Position initialPosition;
		/// <summary>
		/// Last object position at which the buttons were inside the viewport; panCompletedHandler
		/// compares the final position against it.
		/// </summary>
		protected Models.Position lastButtonsVisiblePosition;

		public PanGesture Pan;
		public ReleaseGesture Release;

		public IPurchasableObjectController ObjectController;

		[NonSerialized]
		public Vector2? PinScreenPosition;

		/// <summary>
		/// Each touched child GameObject paired with the layer it had before OnPushed;
		/// restoreObjectControllerLayers writes those values back.
		/// </summary>
		private List<KeyValuePair<GameObject, int>> ObjectControllerLayersBeforeChange;

		#region Gestures
		public PressGesture Press;

		#endregion
		
		protected override void Awake ()
		{
			base.Awake ();
			// Subclasses register under their own type so each one can be resolved from the
			// container separately.
			registerInstance ();
			ArrangementPressProgressUIController = new Lazy.LazyDependency <UIControllers.ArrangementPressProgressUIController> ();
			ArrangementGridController = new Lazy.LazyDependency <ArrangementGridController > ();
			ArrangementButtonsUIController = new Lazy.LazyDependency <UIControllers.ArrangementButtonsUIController> ();
			FlyingMessageController = new Lazy.LazyDependency <FlyingMessageController> ();

			Loggable = false;

			mainCamera = Camera.main;
		}

		protected abstract void registerInstance();

		protected override void subscribe() {
			Log ("subscribe");
			base.subscribe ();

			Pan.TransformStarted += panStartedHandler;
			Pan.Transformed += pannedHandler;
			Pan.TransformCompleted += panCompletedHandler;
			Release.Released += releasedHandler;
			Press.Pressed += pressedHandler;
		}

		protected override void unsubscribe() {
			Log ("unsubscribe");
			base.unsubscribe ();

			Release.Released -= releasedHandler;
			Pan.Transformed -= pannedHandler;
			Pan.TransformCompleted -= panCompletedHandler;
			Pan.TransformStarted -= panStartedHandler;
			Press.Pressed -= pressedHandler;
		}

		/// <summary>
		/// Moves the grid overlay to the object's current model position; called after every
		/// position change.
		/// </summary>
		private void alignArrangementGrid() {
			ArrangementGridController.Force.place (ObjectController.Model.Position);
		}

		#region Event handlers
		public abstract void arrangementAccepted ();
		public abstract void arrangementRefused();

		protected virtual void panStartedHandler (object sender, EventArgs e)
		{
			Log ("panStartedHandler");

			ArrangementPressProgressUIController.Force.hide();
			ArrangementButtonsUIController.Force.hide ();

			// Dragging hides the press progress and the buttons, and takes the current position as
			// the last one with visible buttons.
			lastButtonsVisiblePosition = ObjectController.Model.Position;
		}

		protected virtual void pressedHandler (object sender, EventArgs e)
		{
			Log ("pressedHandler");
			// Casts a ray from the press point with the given layer mask. A press that hits
			// nothing, or hits something other than the dragged object's controller, counts as a
			// miss and hands the gesture to camera movement.
			var ray = mainCamera.ScreenPointToRay (Press.ScreenPosition);
			RaycastHit hit;
			var hitted = Physics.Raycast (ray, out hit, float.PositiveInfinity, 8388608);
			var hittedController = (hitted ? hit.collider.GetComponentInParent(ObjectController.GetType ()) : null);
			if (!hitted || !ObjectController.Equals(hittedController)) {
				missPressHandler ();
			}
		}

		protected virtual void missPressHandler() {
			gesturesContextManager.pushContext (objectArrangementPlanetTransitionContext);
		}

		protected virtual void pannedHandler(object sender, EventArgs e) {

			try {
				
				if (ArrangementPressProgressUIController.Force.isActiveAndEnabled) {
					ArrangementPressProgressUIController.Force.hide();
				}

				var prevPosition = ObjectController.Model.Position;
				// Offset of -(Size.X - 1) on X: a 3-wide object gives (-2, 0). The same offset is
				// applied to the lock check position and passed to placeObject.
				var offset = new Models.PositionOffset (-(ObjectController.Model.Size.X - 1), 0);
				var position = worldController.screenToPosition (Pan.ScreenPosition, rotationOffset);
				position.applyOffset (offset);

				// A locked location aborts the move with WorldControllerException unless
				// enableObjectArrangementOnLocked is set; the exception is only logged and the
				// object stays where it was.
				if (worldController.isLocationLocked (position.Location)) {
					if (!worldController.enableObjectArrangementOnLocked) {
						throw new WorldControllerException ("Cannot place on locked location");
					}

				}

				worldController.placeObject (ObjectController, Pan.ScreenPosition, rotationOffset, offset.X, offset.Y);

				// The grid and buttons are realigned only when placeObject actually changed the
				// position.
				if (!prevPosition.Equals (ObjectController.Model.Position)) {
					alignArrangementGrid ();
					ArrangementButtonsUIController.Force.align (ObjectController);

					if (ArrangementButtonsUIController.Force.AreButtonsInViewport) {
						lastButtonsVisiblePosition = ObjectController.Model.Position;
					}
				}

			} catch (WorldControllerException exception) {
				LogException (exception);
			}
		}

		protected virtual void panCompletedHandler(object sender, EventArgs e) {
			// If the object ended away from the last position where the buttons were visible, the
			// camera refocuses on it and the grid and buttons are shown again.
			if (lastButtonsVisiblePosition != null && !ObjectController.Model.Position.Equals(lastButtonsVisiblePosition)) {
				cameraPlanetView.focusOnObject(ObjectController);
				alignArrangementGrid ();
				displayButtons();
			}

		}

		protected virtual void releasedHandler(object sender, EventArgs e) {
			displayButtons ();
		}
		#endregion

		public void displayButtons() {
			ArrangementPressProgressUIController.Force.hide ();
			ArrangementButtonsUIController.Force.show (ObjectController);
		}

		protected virtual void unbindObject() {
			worldController.unbindObjectFromPosition (ObjectController);
		}

		/// <summary>
		/// initialPosition is saved before unbindObject, so the start position is kept for accept
		/// and refuse; a subclass may override unbindObject to keep the binding.
		/// </summary>
		public override void OnPushed() {
			base.OnPushed ();

			initialPosition = ObjectController.Model.Position;

			rotationOffset = Quaternion.identity;

			unbindObject ();

			ArrangementGridController.Force.display (ObjectController.Model.Size);
			alignArrangementGrid ();

			// without renderers there is overlflow destroyedLayer exception (!)
			ObjectControllerLayersBeforeChange = ObjectController.transform.setLayerForAllChildGameObjects<Renderer> (23, true);
		}


		public override void OnDeepen(GesturesContext deepenByContext) {
			base.OnDeepen (deepenByContext);

			ArrangementPressProgressUIController.Force.hide ();
		}

		/// <summary>
		/// Hides the grid and buttons and restores the saved layers. OnDeepen only hides the press
		/// progress, so the grid and the changed layers stay while a deeper context is on top.
		/// </summary>
		public override void OnPopped(GesturesContext popByContext) {
			base.OnPopped (popByContext);

			ArrangementGridController.Force.hide ();
			ArrangementButtonsUIController.Force.hide ();

			restoreObjectControllerLayers ();
		}

		// restore object's controller current layers
		// because we changed it to prevent raycast meking up something else
		private void restoreObjectControllerLayers() {
			// Entries whose GameObject has since been destroyed compare equal to null in Unity and
			// are skipped.
			foreach (var pair in ObjectControllerLayersBeforeChange) {
				if (pair.Key != null) {
					pair.Key.layer = pair.Value;
				}
			}
			ObjectControllerLayersBeforeChange = null;
		}

		protected override Color DefaultLogColor { get { return Color.green; } }
	}
}
