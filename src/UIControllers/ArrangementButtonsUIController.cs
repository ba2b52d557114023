/*
 * Places the OK and cancel buttons centred under the screen rectangle of the object being
 * arranged. OK stays interactable only while the world controller says the object can be bound to
 * its position. The instance registers itself in the IoC container and starts hidden. Calling show
 * activates it and aligns it, and align can be called again as the object moves. The viewport
 * checks report which screen edge the buttons' own rectangle crosses.
 */
using Controllers;
using IoC;
using Lazy;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// OK and cancel buttons under an object being arranged. OK accepts the place (only while the
	/// object fits there), cancel refuses it; both go to the arrangement gestures context.
	/// </summary>
	public class ArrangementButtonsUIController : LoggableBehaviour
	{
		public enum SideOfViewport
		{
			Top,
			Bottom,
			Left,
			Right
		}

		private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
		protected WorldController worldController { get { return _worldController.Force; } }

		private LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>();
		protected GesturesContextManager gesturesContextManager { get { return _gesturesContextManager.Force; } }

		public Button OkButton;
		public Button CancelButton;

		public IPurchasableObjectController objectController { get; private set; }

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
			gameObject.SetActive(false);
		}

		public void show(IPurchasableObjectController objectController)
		{
			gameObject.SetActive(true);
			align(objectController);
		}

		public void hide()
		{
			gameObject.SetActive(false);
		}

		public void align(IPurchasableObjectController objectController)
		{
			this.objectController = objectController;
			Rect screenRect = objectController.ScreenRect;
			// The buttons' pivot goes to the middle of the object's bottom edge, because the
			// centre y minus half the height equals yMin.
			transform.position = new Vector3(screenRect.center.x, screenRect.center.y - screenRect.height / 2, 0);
			refreshOkButton();
		}

		public void refreshOkButton()
		{
			// This reads the object stored by align, so align must have run once before this is
			// called.
			OkButton.interactable = worldController.objectCouldBeBoundToItsPosition(objectController);
		}

		private Rect ScreenRect
		{
			get
			{
				Vector3[] corners = new Vector3[4];
				(transform as RectTransform).GetWorldCorners(corners);
				// GetWorldCorners fills the corners as bottom-left, top-left, top-right,
				// bottom-right, so corners 0 and 2 are the opposite extremes.
				return Rect.MinMaxRect(corners[0].x, corners[0].y, corners[2].x, corners[2].y);
			}
		}

		public bool AreButtonsInViewport
		{
			get { return intersectedSideOfViewport == null; }
		}

		/// <summary>
		/// The screen edge that the buttons cross, or null while they are wholly on the screen.
		/// </summary>
		public SideOfViewport? intersectedSideOfViewport
		{
			get
			{
				Rect rect = ScreenRect;
				// The edges are checked in the order left, right, bottom, top. A rectangle
				// crossing two edges reports only the first one checked, so a rectangle crossing
				// both the left and top edges reports Left.
				if (rect.center.x - rect.width / 2 < 0)
				{
					return SideOfViewport.Left;
				}
				if (rect.center.x + rect.width / 2 > Screen.width)
				{
					return SideOfViewport.Right;
				}
				if (rect.center.y - rect.height / 2 < 0)
				{
					return SideOfViewport.Bottom;
				}
				if (rect.yMax > Screen.height)
				{
					return SideOfViewport.Top;
				}
				return null;
			}
		}

		public void ok()
		{
			(gesturesContextManager.peekContext() as ObjectArrangementBaseGestureContext).arrangementAccepted();
		}

		public void cancel()
		{
			(gesturesContextManager.peekContext() as ObjectArrangementBaseGestureContext).arrangementRefused();
		}
	}
}
