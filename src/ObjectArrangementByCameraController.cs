/*
 * While an object is being arranged, moves it back toward the view when a camera move has pushed
 * its arrangement buttons out of the viewport. It listens to camera-moved events only while
 * enabled. It acts only in the planet-transition arrangement context, or in the tutorial purchase
 * context after a missed press. It moves the object one step according to the viewport side the
 * buttons crossed, then realigns the arrangement grid and refreshes the OK button.
 */
using Controllers;
using Lazy;
using Models;
using UIControllers;
using UnityEngine;
using Events;

public class ObjectArrangementByCameraController : LoggableBehaviour
{
	public IPurchasableObjectController objectController;

	LazyDependency<ArrangementButtonsUIController> _arrangementButtonsUIController = new LazyDependency<ArrangementButtonsUIController>();
	LazyDependency<ArrangementGridController> _arrangementGridController = new LazyDependency<ArrangementGridController>();
	LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
	LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>();

	protected ArrangementButtonsUIController arrangementButtonsUIController { get { return _arrangementButtonsUIController.Force; } }
	protected ArrangementGridController arrangementGridController { get { return _arrangementGridController.Force; } }
	protected WorldController worldController { get { return _worldController.Force; } }
	protected GesturesContextManager gesturesContextManager { get { return _gesturesContextManager.Force; } }

	void OnEnable()
	{
		GameEvents.Camera[CameraEventType.Moved] += onCameraMoved;
	}

	void OnDisable()
	{
		GameEvents.Camera[CameraEventType.Moved] -= onCameraMoved;
	}

	void onCameraMoved()
	{
		try {
			if (!arrangementButtonsUIController.AreButtonsInViewport) {
				var currentContext = gesturesContextManager.peekContext();
				// && binds tighter than ||, so missedPress is checked only for the tutorial
				// context.
				var isAppropriateContext = currentContext is ObjectArrangementPlanetTransitionContext || 
					currentContext is TutorialObjectPurchaseArrangementGestureContext && (currentContext as TutorialObjectPurchaseArrangementGestureContext).missedPress;
				if (!isAppropriateContext) {
					return;
				}
				var buttonsObjectController = arrangementButtonsUIController.objectController;
				int offsetX = 0;
				int offsetY = 0;
				// Left gives (+1, +1), Right gives (-1, -1) and Bottom gives (-1, +1). Any other
				// side leaves both offsets at 0, and the object is placed again at its current
				// cell. Each camera event repeats this step, so the object keeps moving while the
				// buttons stay outside the viewport.
				switch (arrangementButtonsUIController.intersectedSideOfViewport) {
				case ArrangementButtonsUIController.SideOfViewport.Left:
					offsetX = offsetY = 1;
					break;
				case ArrangementButtonsUIController.SideOfViewport.Right:
					offsetX = offsetY = -1;
					break;
				case ArrangementButtonsUIController.SideOfViewport.Bottom:
					offsetX = -1;
					offsetY = 1;
					break;
				}

				var targetPosition = new Position(buttonsObjectController.Model.Position.X + offsetX, 
					                 buttonsObjectController.Model.Position.Y + offsetY, buttonsObjectController.Model.Position.Location);
				worldController.placeObject(buttonsObjectController, targetPosition);
				alignArrangementGrid();

				arrangementButtonsUIController.refreshOkButton();
			}
		} catch (WorldControllerException e) {
			// A placement rejected by the world controller is logged and swallowed, so grid
			// alignment and the button refresh are skipped for that event.
			LogException(e);
		}
	}

	private void alignArrangementGrid()
	{
		arrangementGridController.place(arrangementButtonsUIController.objectController.Model.Position);
	}
}
