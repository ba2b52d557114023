/*
 * Supporting types for WorldController: its exception, a point in a location's local space paired
 * with that location's index, a grid cell range paired with such a point, and the context passed
 * to charge when buying an object.
 */
using System;
using UnityEngine;
using Controllers;
using Utils;
using Models;
using Lazy;
using Events;
using UIControllers;
using Grid;

namespace Controllers
{
	public class WorldControllerException : System.Exception
	{
		public WorldControllerException(string message) : base(message) {}		
	}

	/// <summary>
	/// The location index is read from the LocationController on the raycast hit's collider.
	/// </summary>
	public struct LocationLocalPoint
	{
		public Vector3 Point;
		public int Location;

		public LocationLocalPoint(Vector3 point, int location)
		{
			this.Point = point;
			this.Location = location;
		}
	}

	public struct LocationCellsRange
	{
		public GridCellsRange CellsRange;
		public LocationLocalPoint LocationLocalPoint;

		public LocationCellsRange(GridCellsRange cellsRange, LocationLocalPoint locationLocatlPoint)
		{
			this.CellsRange = cellsRange;
			this.LocationLocalPoint = locationLocatlPoint;
		}
	}

	public class BuyObjectNotEnoughResourcesContext : INotEnoughtResourcesContext
	{
		private IPurchasableObjectController objectController;

		public BuyObjectNotEnoughResourcesContext(IPurchasableObjectController objectController)
		{
			this.objectController = objectController;
		}

		#region INotEnoughtResourcesContext
		public void resourcesForGoldBeforeDialogDisplayed()
		{
		}

		/// <summary>
		/// Once the missing resources are bought for gold, the same object's purchase is retried
		/// through WorldController.
		/// </summary>
		public void resourcesForGoldBought()
		{
			var worldController = IoC.IoCContainer.Resolve<WorldController>();
			worldController.buyObject(objectController);
		}

		public void resourcesForGoldCanceled()
		{
			// Cancelling destroys the object's game object, so an unpaid object does not stay in
			// the world.
			GameObject.Destroy(objectController.gameObject);
		}

		public bool ShouldDisplayDialog
		{
			// True, so charging for an object purchase asks for the not-enough-resources dialog.
			get { return true; }
		}
		#endregion
	}
}
