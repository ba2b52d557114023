/*
 * Central world service, registered in the IoC container. It converts screen points to grid
 * positions across locations, places objects, charges the user for buying objects, unlocking
 * locations and buying resources, and keeps the locations nearest the camera active. Locations are
 * found in the scene once and cached sorted by Index. RealLocations is re-sorted by camera angle
 * on every camera move, so after that its order reflects the view, not the index. Screen lookups
 * raycast layer 8, prefer real locations over fake ones, and take the hit closest to the grid
 * center. Purchases charge first and run their request objects only if charging does not throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Utils;

using Models;
using Grid;

using IoC;
using UIControllers;
using Events;
namespace Controllers
{
	public class WorldController : DependentBehaviour
	{
		/// <summary>
		/// Number of real locations kept active and scanned for visible objects and camera lookers.
		/// </summary>
		private const int BufferSize = 3;

		private Camera mainCamera;

		private List<LocationController> locations;
		private List<LocationController> realLocations;
		private List<LocationController> fakeLocations;
		
		public bool enableObjectArrangementOnLocked = true;

		/// <summary>
		/// Filled by refreshVisibleObjectsList after a purchase. It holds the purchasable objects
		/// in the first BufferSize real locations that pass both visibility checks.
		/// </summary>
		public List<IAbstractObjectController> VisibleObjects { get; private set; }
		
		#region Dependencies
		private Lazy.LazyDependency<UserController>
			_userController = new Lazy.LazyDependency<UserController>(true);

		protected UserController userController
		{
			get { return _userController.Force; }
		}
		
		private Lazy.LazyDependency<IGrid>
			_grid = new Lazy.LazyDependency<IGrid>();

		protected IGrid grid
		{
			get { return _grid.Force; }
		}
		
		private Lazy.LazyDependency<GesturesContextManager>
			_gesturesContextManager = new Lazy.LazyDependency<GesturesContextManager>();

		protected GesturesContextManager gesturesContextManager
		{
			get { return _gesturesContextManager.Force; }
		}
		#endregion Dependencies

		#region LifeCycle
		protected override void Awake()
		{
			// The main camera is cached here and used by all screen conversions. Awake also fixes
			// the frame rate at 60 and turns off occlusion culling.
			mainCamera = Camera.main;
			Application.targetFrameRate = 60;
			mainCamera.useOcclusionCulling = false;
			
			base.Awake();
			
			// Registered after base.Awake so other objects can resolve WorldController from the
			// container.
			IoCContainer.RegisterInstance(this);
			
			VisibleObjects = new List<IAbstractObjectController>();
		}

		public void cleanWorld()
		{
			foreach (var location in Locations)
			{
				location.clear();
			}
		}
		#endregion LifeCycle

		#region Objects on the world lifecycle
		public void bindObjectToPosition(IAbstractObjectController objectController)
		{
			getLocation(objectController.Model.Position.Location).refreshBinds(objectController, true);
		}
		
		public bool objectCouldBeBoundToItsPosition(IAbstractObjectController objectController)
		{
			return getLocation(objectController.Model.Position.Location).couldObjectBeBound(objectController);
		}

		public bool isObjectPositionUsable(IAbstractObjectController objectController)
		{
			var position = objectController.Model.Position;
			return getLocation(position.Location).isCellUsable(position.X, position.Y);
		}
		
		public void unbindObjectFromPosition(IAbstractObjectController objectController)
		{
			var position = objectController.Model.Position;
			// Unlike the other position helpers, unbinding tolerates an object that has no
			// position yet.
			if (position != null)
			{
				getLocation(position.Location).refreshBinds(objectController, false);
			}
		}
		
		public bool isObjectBoundToItsPosition(IAbstractObjectController objectController)
		{
			return getLocation(objectController.Model.Position.Location).
				isObjectBoundToItsPosition(objectController);
		}

		public bool isAreaUsable(Position position, Size size)
		{
			var location = getLocation(position.Location);
			// Every cell of the size.X by size.Y rectangle starting at the position must be
			// usable. For example, position (4,2) with size 2x3 checks x 4..5 and y 2..4.
			for (var x = 0; x < size.X; x++)
			{
				for (var y = 0; y < size.Y; y++)
				{
					if (!location.isCellUsable(position.X + x, position.Y + y))
					{
						return false;
					}
				}
			}
		
			return true;
		}
		
		public bool isLocationLocked(int locationIndex)
		{
			var location = getLocation(locationIndex);
			
			var locationModel = location.Model;
			
			return locationModel.Locked;
		}

		public void placeObject(
			IAbstractObjectController objectController, Position position, int gridOffsetX = 0, int gridOffsetY = 0)
		{
			// Grid offsets are applied to the position before the area check, so the check and the
			// placement use the shifted cell.
			position.applyOffset(gridOffsetX, gridOffsetY);
			var size = objectController.Model.Size;
			// Only movable objects get the area check. Immovable ones are placed wherever their
			// position says.
			if (objectController.Model.CanMove)
			{
				if (!isAreaUsable(position, size))
				{
					throw new WorldControllerException("Cannot place object");	
				}
			}

			objectController.Model.Position = position;
			// The object is anchored to the grid point at row Y plus its height, under the
			// location's transform.
			objectController.place(getLocation(position.Location).transform, grid[position.X, position.Y + size.Y]);
		}
		
		public void placeObject(IAbstractObjectController objectController,
			int gridOffsetX = 0, int gridOffsetY = 0)
		{
			placeObject(objectController, objectController.Model.Position, gridOffsetX, gridOffsetY);
		}

		public void placeObject(IAbstractObjectController objectController,
			Vector2 screenPoint, Quaternion rotationOffset, int gridOffsetX = 0, int gridOffsetY = 0)
		{
			placeObject(objectController, screenToPosition(screenPoint, rotationOffset), gridOffsetX, gridOffsetY);
		}
		
		public void placeObject(IAbstractObjectController objectController,
			Vector2 screenPoint, int gridOffsetX = 0, int gridOffsetY = 0)
		{
			placeObject(objectController, screenToPosition(screenPoint), gridOffsetX, gridOffsetY);
		}
		
		public IAbstractObjectController placeObject(
			string kind, Vector2 screenPoint, int gridOffsetX = 0, int gridOffsetY = 0)
		{
			var objectController = IoCContainer.Resolve<IObjectControllersFactory>().create(kind);
			
			placeObject(objectController, screenPoint, gridOffsetX, gridOffsetY);
			
			return objectController;
		}
		
		public bool buyObject(IPurchasableObjectController objectController)
		{
			try
			{
				var prices = objectController.Model.Price;
				var objectsNumber = getObjectsNumber(objectController.Model.Kind);
				// The price tier follows how many objects of this kind exist, clamped to the price
				// list. For example, with three prices, 0 or 1 objects pick index 0, 2 objects
				// pick 1, and 5 objects pick 2.
				var price = prices[Mathf.Clamp(objectsNumber - 1, 0, prices.Count - 1)];
				userController.charge(price,
					new BuyObjectNotEnoughResourcesContext(objectController));
				
				objectController.sold();
				new BuyObjectRequest().run(objectController);
				refreshVisibleObjectsList();
			
				return true;
			}
			catch (UserControllerResourceException e)
			{
				// A resource shortfall returns false and keeps the object. A location failure also
				// destroys the object.
				LogException(e);
			}
			catch (LocationControllerException e)
			{
				LogException(e);
				objectController.destroy();
			}

			return false;
		}

		public void sellObject(ISellableObjectController objectController)
		{
			var sellPrices = objectController.Model.SellPrice;
			// Only the first sell price is used.
			var sellPrice = sellPrices[0];
			userController.income(sellPrice, false, false);
			objectController.afterSale();

			new SellObjectRequest().run(objectController);

			objectController.destroy();
		}
		
		public void unlockLocation(LocationController locationController)
		{
			try
			{
				userController.charge(locationController.Model.UnlockPrice, null);
				new LocationUnlockRequest().run(locationController);
				// Locked is cleared only after the charge and the request both complete without
				// throwing.
				locationController.Model.Locked = false;
			}
			catch (UserControllerResourceException e)
			{
				LogException(e);
			}
		}

		public void throwOutFromWarehouse(Models.ISellableResource resource)
		{
			userController.charge(resource, null);

			new ThrowOutRequest().run(resource);
		}

		public void buyResourcesForGold(IResource resource)
		{
			try
			{
				// The gold equivalent is charged before the resource is credited. The catch
				// rethrows so callers such as extendCapacity stop.
				userController.charge(resource.ToGold, null);
				userController.income(resource, false, true);
				new BuyResourcesRequest().run(resource);
			}
			catch (UserControllerResourceException e)
			{
				LogException(e);
				throw;
			}
		}
		
		public void buyResourcesForGold(IResources resources)
		{
			try
			{
				userController.charge(resources.ToGold, null);
				userController.income(resources, false, true);
				new BuyResourcesRequest().run(resources);
			}
			catch (UserControllerResourceException e)
			{
				LogException(e);
				throw;
			}
		}
		
		#endregion Objects on the world lifecycle

		#region Screen conversion
		public Position screenToPosition(Vector2 screenPoint)
		{
			return screenToPosition(screenPoint, Quaternion.identity);
		}

		public Vector2 positionToScreen(Position position)
		{
			
			return mainCamera.WorldToScreenPoint(grid[position.X, position.Y].
				apply(getLocation(position.Location).transform.localToWorldMatrix));
		}

		private LocationLocalPoint screenToLocationLocalPoint(
			Vector2 screenPoint, Quaternion rotationOffset)
		{
			var ray = mainCamera.ScreenPointToRay(screenPoint);
			// Only layer 8 is hit-tested. No hit throws, so callers must handle a touch outside
			// every location.
			var allHits = Physics.RaycastAll(ray, float.PositiveInfinity, 1 << 8);
			
			if (allHits.Length == 0)
			{
				throw new WorldControllerException("No location under finger");
			}
			
			RaycastHit hit;

			// A single hit is used directly. With overlaps, real locations win over fake ones, and
			// fake hits are used only when no real one exists.
			if (allHits.Length == 1)
			{
				hit = allHits[0];
			}
			else
			{
				var locationHits = new List<RaycastHit>();
				var fakeLocationHits = new List<RaycastHit>();
				splitLocationHits(allHits, locationHits, fakeLocationHits);
				if (locationHits.Count > 0)
				{
					hit = findMinLocationHit(locationHits);
				}
				else
				{
					hit = findMinLocationHit(fakeLocationHits);
				}
			}
			
			// The world hit point is rotated about the world origin before being converted into
			// the hit location's local space.
			var point = rotationOffset * hit.point;

			return new LocationLocalPoint(
				hit.transform.InverseTransformPoint(point),
				hit.collider.GetComponent<LocationController>().Index);
		}

		private void splitLocationHits(
			RaycastHit[] allHits, List<RaycastHit> locationHits, List<RaycastHit> fakeLocationHits)
		{
			foreach (var hit in allHits)
			{
				var location = hit.transform.GetComponent<LocationController>();
				
				if (location is FakeLocationController)
				{
					fakeLocationHits.Add(hit);
				}
				else
				{
					locationHits.Add(hit);
				}
			}
		}
		
		private RaycastHit findMinLocationHit(List<RaycastHit> hits)
		{
			var minHit = hits[0];
			var center = grid.Center;
			// Distance is measured from each hit to the grid center placed in that hit's location.
			// The smallest wins, and ties keep the earlier hit.
			var minDistance = (minHit.point - center.apply(minHit.transform.localToWorldMatrix)).magnitude;
			float distance;
			for (var i = 1; i < hits.Count; i++)
			{
				var hit = hits[i];
				distance = (hit.point - center.apply(hits[i].transform.localToWorldMatrix)).magnitude;
				if (distance < minDistance)
				{
					minDistance = distance;
					minHit = hits[i];
				}
			}
			
			return minHit;
		}

		public LocationCellsRange screenToLocationCellsRange(Vector2 screenPoint, Quaternion rotationOffset)
		{
			var locationLocalPoint = screenToLocationLocalPoint(screenPoint, rotationOffset);
			return new LocationCellsRange(
				grid.cellRangeByPoint(locationLocalPoint.Point, 1, 1),
				locationLocalPoint);
		}

		public Position screenToPosition(Vector2 screenPoint, Quaternion rotationOffset)
		{
			var locationLocalPoint = screenToLocationLocalPoint(screenPoint, rotationOffset);

			var gridCell = grid.cellByPoint(locationLocalPoint.Point);
			
			return new Position(gridCell.X, gridCell.Y, locationLocalPoint.Location);
		}
		#endregion Screen conversion

		public List<LocationController> Locations
		{
			get
			{
				// Built once on first access, so locations created later are not picked up.
				if (locations == null)
				{
					locations = new List<LocationController>(FindObjectsOfType<LocationController>());
					locations.Sort((locationA, locationB) => Comparer<Int32>.Default.Compare(locationA.Index, locationB.Index));
				}

				return locations;
			}
		}
		public List<LocationController> RealLocations
		{
			get
			{
				if (realLocations == null)
				{
					// The exact type comparison excludes only FakeLocationController itself, while
					// FakeLocations uses is and also matches subclasses.
					realLocations = Locations.FindAll(location => location.GetType() != typeof(FakeLocationController));
					realLocations.Sort((locationA, locationB) => Comparer<Int32>.Default.Compare(locationA.Index, locationB.Index));
				}

				return realLocations;
			}
		}
		public List<LocationController> FakeLocations
		{
			get
			{
				if (fakeLocations == null)
				{
					fakeLocations = Locations.FindAll(location => location is FakeLocationController);
					fakeLocations.Sort((locationA, locationB) => Comparer<Int32>.Default.Compare(locationA.Index, locationB.Index));
				}

				return fakeLocations;
			}
		}
		
		#region Cells
		private bool IsObjectControllerVisible(IAbstractObjectController objectController)
		{
			var position = objectController.Model.Position;
			var size = objectController.Model.Size;
			
			var locationController = getLocation(position.Location);

			// All four corners of the object's footprint must pass BothComponentsInRange(0.05,
			// 0.95), so objects touching the viewport margin are left out.
			return locationController.CellToViewport(position.X, position.Y).BothComponentsInRange(0.05f, 0.95f) &&
			       locationController.CellToViewport(position.X + size.X, position.Y).BothComponentsInRange(0.05f, 0.95f) &&
			       locationController.CellToViewport(position.X + size.X, position.Y + size.Y).BothComponentsInRange(0.05f, 0.95f) &&
			       locationController.CellToViewport(position.X, position.Y + size.Y).BothComponentsInRange(0.05f, 0.95f);
		}
		#endregion Cells
		
		#region Camera
		public void refreshVisibleObjectsList()
		{
			VisibleObjects.Clear();
			// Scans the first BufferSize entries of RealLocations. After refreshVisibleLocations
			// has run, these are the active ones.
			for (var locationIndex = 0; locationIndex < BufferSize; locationIndex++)
			{
				VisibleObjects.InsertRange(
					VisibleObjects.Count,
					Array.FindAll(RealLocations[locationIndex].GetComponentsInChildren<IPurchasableObjectController>(),
							objectController => objectController.IsRendererVisible &&
							                    IsObjectControllerVisible(objectController)));
			}
		}
		
		private void OnEnable()
		{
			// Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled controller
			// from reacting to camera moves.
			GameEvents.Camera[CameraEventType.Moved] += OnCameraMoved;
		}

		private void OnDisable()
		{
			GameEvents.Camera[CameraEventType.Moved] -= OnCameraMoved;
		}

		public void OnCameraMoved()
		{
			refreshVisibleLocations();
			refreshLookAtCameraItems();
		}
		
		
		public void refreshVisibleLocations()
		{
			// Sorted by CameraAngleDiff in descending order. The first BufferSize locations are
			// activated and the rest deactivated, and SetActive is called only when the state
			// actually changes.
			RealLocations.Sort((locationA, locationB) => Comparer<float>.Default.Compare(locationB.CameraAngleDiff, locationA.CameraAngleDiff));
			for (var i = 0; i < RealLocations.Count; i++)
			{
				if (!RealLocations[i].gameObject.activeSelf && i < BufferSize)
				{
					RealLocations[i].gameObject.SetActive(true);
				}
				else
				if (RealLocations[i].gameObject.activeSelf && i > BufferSize - 1)
				{
					RealLocations[i].gameObject.SetActive(false);
				}
			}
		}
		
		public void refreshLookAtCameraItems()
		{
			for (var locationIndex = 0; locationIndex < BufferSize; locationIndex++)
			{
				var cameraLookers = RealLocations[locationIndex].CameraLookers;
				if (cameraLookers == null)
				{
					continue;
				}
				for (var i = 0; i < cameraLookers.Length; i++)
				{
					// Destroyed lookers are skipped, since the array can outlive its elements.
					if (cameraLookers[i].IsDestroyed)
					{
						continue;
					}
					cameraLookers[i].lookAtCamera();
				}
			}
		}
		#endregion
		
		#region Input
		protected void Update()
		{
			// GetKey is true on every frame the key is held, so holding R resets the user
			// repeatedly.
			if (Input.GetKey(KeyCode.R))
			{
				IoCContainer.Resolve<CheatController>().resetUser();
			}
		}
		#endregion Input
		
		#region Utility
		public int getObjectsNumber(string kind)
		{
			// Counts across all children of the first location's parent, including inactive ones,
			// and skips destroyed controllers.
			return Array.FindAll(
				Locations[0].transform.parent.GetComponentsInChildren<IPurchasableObjectController>(true),
				controller => !controller.IsDestroyed && controller.Model.Kind == kind).Length;
		}

		public int getObjectsNumber(string kind, IPurchasableObjectController[] candidates)
		{
			return Array.FindAll(candidates,
				controller => !controller.IsDestroyed && controller.Model.Kind == kind).Length;
		}

		public IPurchasableObjectController[] getPurchasableObjects()
		{
			return Locations[0].transform.parent.GetComponentsInChildren<IPurchasableObjectController>(true);
		}
		
		public TController findObject<TController>(string kind)
			where TController : IPurchasableObjectController
		{
			return Array.Find(
				Locations[0].transform.parent.GetComponentsInChildren<TController>(true),
				controller => controller.Model.Kind == kind);
		}

		public TController findObject<TController>(int id)
			where TController : IAbstractObjectController
		{
			return Array.Find(Locations[0].transform.parent.GetComponentsInChildren<TController>(true),
				controller => controller.Model.Id == id);
		}


		public LocationController getLocation(int index)
		{
			// Returns null when no location has this index, and the position helpers above would
			// then fail.
			return Locations.Find(locationController => locationController.Index == index);
		}
		#endregion Utility
	}
}
