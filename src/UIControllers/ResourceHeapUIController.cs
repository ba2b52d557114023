/*
 * Base for a resource heap placed by an object. Calling place stores the object, puts the heap at
 * PointToPlaceAt, turns it to face the main camera and hands it to the income behaviour on the
 * same GameObject. A tap asks that behaviour for the income again, passing true.
 */
using Controllers;
using Models;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// A heap of one resource lying by an object; a tap or the income behaviour's timer turns it
	/// into a flying income.
	/// </summary>
	public abstract class ResourceHeapUIController : DependentBehaviour
	{
		public Image Icon;

		public IResource Resource { get; set; }

		public IAbstractObjectController ObjectController { get; private set; }

		protected IResourceHeapIncomeBehaviour incomeBehaviour;

		protected override void Awake()
		{
			base.Awake();
			// The income behaviour must be on the same GameObject, because both place and tapped
			// call it.
			incomeBehaviour = GetComponent<IResourceHeapIncomeBehaviour>();
		}

		protected void initialize(IAbstractObjectController objectController)
		{
			ObjectController = objectController;
		}

		protected virtual Vector3 PointToPlaceAt
		{
			get { return ObjectController.transform.position; }
		}

		public virtual void place(IAbstractObjectController objectController)
		{
			initialize(objectController);
			transform.position = PointToPlaceAt;
			lookAtCamera();
			incomeBehaviour.income(this);
		}

		protected void lookAtCamera()
		{
			transform.rotation = Camera.main.transform.rotation;
		}

		public Rect ScreenRect
		{
			get
			{
				Vector3[] corners = new Vector3[4];
				Icon.rectTransform.GetWorldCorners(corners);
				Vector2 min = Camera.main.WorldToScreenPoint(corners[0]);
				Vector2 max = min;
				// All four world corners are projected and the minimum and maximum taken, since
				// after projection corner 0 need not be the lower-left point on screen.
				for (int i = 1; i < corners.Length; i++)
				{
					Vector2 point = Camera.main.WorldToScreenPoint(corners[i]);
					min = Vector2.Min(min, point);
					max = Vector2.Max(max, point);
				}
				return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
			}
		}

		public void tapped()
		{
			incomeBehaviour.income(this, true);
		}
	}
}
