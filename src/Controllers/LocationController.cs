/*
 * Tracks which object controller occupies each cell of one location's grid and answers placement
 * questions from that table. The location model is looked up lazily by Index and invalidated on
 * the reload event, and the unlock event clears its Locked flag when the index matches. The
 * occupancy table is created in Start from the grid size, so binding and occupancy queries need
 * Start to have run. Every bind or unbind also rebuilds the list of camera lookers.
 */
using System;
using System.Runtime.CompilerServices;
using Grid;
using Lazy;
using Models;
using UnityEngine;
using Utils;

namespace Controllers
{
	public class LocationControllerException : Exception
	{
		public LocationControllerException(string message) : base(message)
		{
		
		}
	}

	public class LocationController : LoggableBehaviour
	{
		public ICameraLooker[] CameraLookers
		{
			get;
			private set;
		}

		Transform cameraTransform;
		LazyDependency<IGrid> _grid = new LazyDependency<IGrid>();
		LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>(true);
		/// <summary>
		/// One slot per grid cell, holding the controller bound there, or null for a free cell.
		/// </summary>
		IAbstractObjectController[,] binds;
		Lazy.SimpleLazy<LocationModel> model;

		public int Index;
		public Renderer Renderer;
		protected IGrid grid {
			get {
				return _grid.Force;
			}
		}

		protected ModelsDirectory modelsDirectory {
			get {
				return _modelsDirectory.Force;
			}
		}
	
		protected override void Awake()
		{
			base.Awake();

			initModel();

			cameraTransform = Camera.main.transform;
			Events.GameEvents.User[Events.UserEventType.LocationUnlocked] += userEvents_locationUnlocked;
			Events.GameEvents.Special[Events.SpecialEventType.Reload] += specialEvents_reload;
		}

		private void initModel()
		{
			model = new SimpleLazy<LocationModel>(() => {
				return new LazyInitializerResult<LocationModel>(getModelForInit());
			});
		}

		protected virtual LocationModel getModelForInit()
		{
			return modelsDirectory.Locations.Find (delegate (LocationModel location) {
				return location.Index == Index;
			});
		}

		void specialEvents_reload()
		{
			model.invalidate();
		}

		void userEvents_locationUnlocked(int location)
		{
			if (location == Model.Index)
				Model.Locked = false;
		}

		protected override void Start()
		{
			base.Start();
		
			binds = new IAbstractObjectController[grid.Width, grid.Height];
		}

		public void refreshBinds(IAbstractObjectController objectController, bool bind)
		{
			// Objects on a locked location are neither bound nor unbound, and the camera looker
			// list is left as it is.
			if (Model.Locked)
				return;

			Position position = objectController.Model.Position;
			Size size = objectController.Model.Size;

			int x, y;

			// check conflicting areas
			if (bind) {
				for (int i = 0; i < size.X; i++)
					for (int j = 0; j < size.Y; j++) {
						x = position.X + i;
						y = position.Y + j;
						// Cells out of grid bounds are rejected here, before any cell is written.
						if (isCellOutOfBounds(x, y))
							throw new LocationControllerException("Trying to bind object out of grid bounds");
						bool hasOccupiedCells = x < binds.GetLength(0) && y < binds.GetLength(1) && isCellOccupied(x, y);
						if (hasOccupiedCells) {
							IAbstractObjectController conflictObject = binds[x, y];
							throw new LocationControllerException(string.Format("Cannot place object at {0}, conflict with {1} ({2}, {3})",
								objectController.Model.Position,
								conflictObject,
								conflictObject.Model.Position, conflictObject.Model.Size));
						}
					}
			}

			// This second pass writes the cells. Binding claims every cell in the footprint.
			// Unbinding frees only cells that still hold this controller, so removing one object
			// never clears cells another object has taken over. Out-of-bounds cells are skipped
			// when unbinding.
			for (int i = 0; i < size.X; i++)
				for (int j = 0; j < size.Y; j++) {
					x = position.X + i;
					y = position.Y + j;

					if (isCellOutOfBounds(x, y)) {
						if (bind) {
							throw new LocationControllerException("Trying to bind object out of grid bounds");
						}
						continue;
					}

					if (bind)
						binds[x, y] = objectController;
					else if (binds[x, y] == objectController)
						binds[x, y] = null;
				}

			refreshCameraLookersList();
		}

		public void refreshCameraLookersList()
		{
			CameraLookers = Array.FindAll(GetComponentsInChildren<ICameraLooker>(), (ICameraLooker cameraLooker) => {
				var abstractObject = cameraLooker as IAbstractObjectController;
				return cameraLooker.ShouldLook && (abstractObject == null || !abstractObject.IsDestroyed);
			});
		}

		public bool couldBindToArea(Position position, Size size)
		{
			for (int i = 0; i < size.X; i++)
				for (int j = 0; j < size.Y; j++) {
					int x = position.X + i;
					int y = position.Y + j;

					// isCellUsable is checked first so that short-circuiting keeps isCellOccupied
					// from indexing binds with coordinates outside the grid. A zero-size area has
					// no cells and yields true.
					if (!isCellUsable(x, y) || isCellOccupied(x, y)) {
						return false;
					}
				}
			
			return true;
		}

		public bool couldObjectBeBound(IAbstractObjectController objectController)
		{

			if (Model.Locked)
				return false;

			return couldBindToArea(objectController.Model.Position, objectController.Model.Size);
		}

		public bool isObjectBoundToItsPosition(IAbstractObjectController objectController)
		{
			Position position = objectController.Model.Position;
			Size size = objectController.Model.Size;

			for (int i = 0; i < size.X; i++)
				for (int j = 0; j < size.Y; j++) {
					int x = position.X + i;
					int y = position.Y + j;

					// Indexes binds without a bounds check, so the footprint must lie inside the
					// array.
					if (binds[x, y] != objectController)
						return false;
				}
		
			return true;
		}

		public void clearBinds()
		{
			for (int i = 0; i < binds.GetLength(0); i++)
				for (int j = 0; j < binds.GetLength(1); j++)
					binds[i, j] = null;
		}

		public LocationModel Model {
			get {
				return model.Force;
			}
		}

		public float CameraAngleDiff {
			get {
				// Absolute shortest yaw difference, from 0 to 180 degrees. For example, a location
				// yaw of 350 and a camera yaw of 10 give a DeltaAngle of 20, so the result is 20.
				return Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y, cameraTransform.eulerAngles.y));
			}
		}


		public Vector2 CellToViewport(int x, int y)
		{
			// Maps the cell's local position through this transform to world space, then to the
			// main camera's viewport; the Vector3 result is narrowed to x and y.
			return Camera.main.WorldToViewportPoint(transform.TransformPoint(grid [x, y].Position));
		}

		bool isCellOutOfBounds(int x, int y) {
			// Valid columns run from 0 to Width - 2 and rows from 0 to Height - 2. With Width 10,
			// x = 9 is already out of bounds, even though binds has that column.
			return x < 0 || x >= grid.Width - 1 || y < 0 || y >= grid.Height - 1;
		}

		public bool isCellUsable(int x, int y) {
			return !isCellOutOfBounds(x, y) && !Model.isCellInactive(x, y);
		}

		public bool isCellOccupied(int x, int y) {
			return binds[x, y] != null;
		}

		public void clear() {
			clearBinds();
			this.removeAllChilds<IAbstractObjectController>();
		}
	}
}
