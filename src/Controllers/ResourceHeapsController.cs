/*
 * Turns resources earned from world objects into icons that fly to a HUD destination. The emit
 * overloads queue items per object controller, and one coroutine releases at most one item per
 * queue per frame, and only after EmitInterval seconds. Immediate emits and destroyed objects
 * bypass the queue. internalEmit places a pooled ResourceHeapIncomeUIController at the screen
 * point below the object's bounds mesh and picks a destination by resource type. It then hands the
 * icon to a second coroutine that updates every flying icon until each stops. reset stops both
 * coroutines and clears the queues and the icons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Controllers;
using IoC;
using Lazy;
using Models;
using UIControllers;
using UnityEngine;
using Utils;
using Time = UnityEngine.Time;

namespace Controllers
{
	/// <summary>
	/// Контроллер пары ресурс-направление назначения
	/// Призван переопределить контроллер сердечек, на контроллер, отличный от дефолтного
	/// Например, желтые звезды из раковин
	/// </summary>
    [Serializable]
    public class ResourceHeapIncomeDestinationPair {
        /// <summary>
        /// Matched by exact runtime type: this asset's type must equal the resource object's type,
        /// and kinds are not compared.
        /// </summary>
        public ScriptableObject Resource;
        public ResourceHeapIncomeDestinationUIController Destination;
    }

	/// <summary>
	/// Введен только для того, чтобы Queue имел поле LastEmitTime - для отслеживания кадра последней эмиссии
	/// </summary>
	public class EmitQueue<T> : Queue<T> {
		/// <summary>
		/// Time.time of the last release from this queue. It starts at 0, so a queue created at,
		/// say, Time.time 10 releases its first item on the next pass.
		/// </summary>
		public float LastEmitTime;
	}

	public class ResourceHeapIncomeItem {
		public IResource resource;
		/// <summary>
		/// Added to the projected screen point, so it shifts the icon in screen units rather than
		/// world units.
		/// </summary>
		public Vector3 offset;

		public ResourceHeapIncomeItem(IResource resource) {
			this.resource = resource;
			this.offset = Vector3.zero;
		}

		public ResourceHeapIncomeItem(IResource resource, Vector3 offset) {
			this.resource = resource;
			this.offset = offset;
		}
	}
	
    public class ResourceHeapsController : DependentBehaviour
    {
		#region Dependencies
		private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();
		protected SpritesLoader spritesLoader {
			get {
				return _spritesLoader.Force;
			}
		}

		private LazyDependency<Grid.IGrid> _grid = new LazyDependency<Grid.IGrid>();
		protected Grid.IGrid grid {
			get {
				return _grid.Force;
			}
		}

		private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
		protected WorldController worldController {
			get {
				return _worldController.Force;
			}
		}

		private LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
		protected UserController userController {
			get {
				return _userController.Force;
			}
		}
		#endregion

		/// <summary>
		/// Minimum seconds between two releases from the same object's queue; queues of different
		/// objects are timed independently.
		/// </summary>
		public float EmitInterval = 0.15f;

		public ResourceHeapIncomeDestinationUIController DefaultHeapDestination;
		/// <summary>
        /// Префаб одного ресурса
        /// </summary>
        public Transform HeapPrototype;

        /// <summary>
        /// Пул ресурсов, которые улетают
        /// </summary>
        public GameObjectsPool<ResourceHeapIncomeUIController> ResourceHeapIncomePool { get; private set; }

        /// <summary>
        /// Префаб улетающего ресурса
        /// </summary>
        public ResourceHeapIncomeUIController HeapIncomePrototype;

        /// <summary>
        /// Словарь кастомных направления полета ресурсов
        /// </summary>
        public ResourceHeapIncomeDestinationPair[] HeapIncomeCustomDestinations;

        /// <summary>
        /// Пулы башенок по типу ресурса
        /// </summary>
        public Dictionary<Type, Dictionary<Type, GameObjectsPool<Transform>>> ResourceHeapPool { get; private set; }

        /// <summary>
        /// Время жизни башенки
        /// </summary>
        public float HeapLifetime;

        /// <summary>
        /// Контейнер для иконок, которые летят в сторону интерфейса
        /// </summary>
        public Transform IncomesContainer;

		/// <summary>
		/// One queue per object controller. Entries are removed only when their object is found
		/// destroyed, or by reset, so the emptied queues of live objects stay in the map.
		/// </summary>
		private Dictionary<IAbstractObjectController, EmitQueue<ResourceHeapIncomeItem>> EmitQueues;
		/// <summary>
		/// Non-null while emitCoroutine runs; nulled when it ends, so at most one emit loop is
		/// started.
		/// </summary>
		private Coroutine EmitCoroutine;

        private Coroutine animateIncomesCoroutine;

        private List<ResourceHeapIncomeUIController> flyingIncomes;
        private Camera mainCamera;

		#region life cycle
		protected override void Awake()
        {
            base.Awake();

            IoCContainer.RegisterInstance<ResourceHeapsController>(this);
            ResourceHeapIncomePool = new GameObjectsPool<ResourceHeapIncomeUIController>(HeapIncomePrototype);
            ResourceHeapPool = new Dictionary<Type, Dictionary<Type, GameObjectsPool<Transform>>>();

            flyingIncomes = new List<ResourceHeapIncomeUIController>();
			EmitQueues = new Dictionary<IAbstractObjectController, EmitQueue<ResourceHeapIncomeItem>>();

			Loggable = false;

			// Cached once; internalEmit projects with this camera only.
			mainCamera = Camera.main;
		}
		#endregion

		#region emit
		IEnumerator emitCoroutine() {
			bool shouldContinue = true;
			while (true) {
				Log("emitCoroutine process");
				// The flag is set only when some queue still held items. A queue with one item is
				// drained on the first pass, the second pass finds it empty, and the coroutine
				// then ends.
				shouldContinue = false;
				float now = Time.time;

				// Keys are copied because destroyed objects are removed from EmitQueues inside the
				// loop, which would break enumeration of the live key collection.
				IAbstractObjectController[] keys = new IAbstractObjectController[EmitQueues.Keys.Count];
				EmitQueues.Keys.CopyTo(keys, 0);
				for (int i = 0;i < keys.Length;i++) {
					IAbstractObjectController objectController = keys[i];

					EmitQueue<ResourceHeapIncomeItem> queue;
					EmitQueues.TryGetValue(objectController, out queue);

					// A destroyed object's pending items are flushed at once, regardless of the
					// interval, and its queue is dropped; allResourceIncomesEmited is not called
					// on this path.
					if (objectController.IsDestroyed) {
						while (queue != null && queue.Count > 0) {
							internalEmit(objectController, queue.Dequeue());
						}
						EmitQueues.Remove(objectController);
						continue;
					}

					if (queue != null && queue.Count > 0) {
						shouldContinue = true;
						// With EmitInterval 0.15 and a last release at 2.00, nothing happens at
						// 2.10. At 2.16 one item goes out and LastEmitTime becomes 2.16.
						if (now - queue.LastEmitTime > EmitInterval) {
							queue.LastEmitTime = now;

							ResourceHeapIncomeItem item = queue.Dequeue();
							internalEmit(objectController, item);

							if (queue.Count == 0) {
								// Called each time the timed path drains this queue; items
								// enqueued later lead to another call.
								objectController.allResourceIncomesEmited();
							}
						}
					}
				}

				if (shouldContinue) {
					yield return null;
				} else {
					EmitCoroutine = null;
					yield break;
				}
			}
		}

		private EmitQueue<ResourceHeapIncomeItem> getObjectEmitQueue(IAbstractObjectController objectController) {
			EmitQueue<ResourceHeapIncomeItem> q;
			if (!EmitQueues.TryGetValue(objectController, out q)) {
				q = new EmitQueue<ResourceHeapIncomeItem>();
				EmitQueues[objectController] = q;
			}
			return q;
		}

		/// <summary>
		/// Залить ресурсы в хранилище через элемент иконки вылетающий из объекта в хабе-панель ресурсов
		/// </summary>
		private void internalEmit(IAbstractObjectController objectController, ResourceHeapIncomeItem item) {
			// A destroyed object has no transform to start from, so the resource is passed
			// straight to userController.income with no icon.
			if (objectController.IsDestroyed) {
				userController.income(item.resource, false, false);
				return;
			}

			// Needs a child tagged "Object Bounds" with at least one MeshFilter beneath it,
			// inactive ones included. Only the first mesh's bounds are used.
			Transform bounds = objectController.transform.findFirstChildWithTag("Object Bounds");
			MeshFilter[] meshFilters = bounds.GetComponentsInChildren<MeshFilter>(true);
			Bounds meshBounds = meshFilters[0].mesh.bounds;

			ResourceHeapIncomeUIController instance = ResourceHeapIncomePool.Get();
			RectTransform incomeRelativeTransform = instance.transform as RectTransform;
			incomeRelativeTransform.SetParent(IncomesContainer, worldPositionStays:false);

			// Starts at the bottom centre of the mesh's local bounds. For example, centre (0, 1,
			// 0) with extents.y 1 gives local (0, 0, 0), which is moved to world space, projected
			// to the screen and shifted by item.offset.
			incomeRelativeTransform.position = mainCamera.WorldToScreenPoint(
				bounds.TransformPoint(meshBounds.center.x, meshBounds.center.y - meshBounds.extents.y, meshBounds.center.z)) + item.offset;

			instance.Icon.overrideSprite = spritesLoader.LoadSprite(item.resource.Kind);

			// The first custom destination whose type matches wins. With none configured or no
			// match, DefaultHeapDestination is used.
			ResourceHeapIncomeDestinationPair resourceHeapIncomeDestination = HeapIncomeCustomDestinations == null ? null : Array.Find(HeapIncomeCustomDestinations, destination => destination.Resource.GetType() == item.resource.GetType());

			instance.Resource = item.resource;
			instance.Destination = resourceHeapIncomeDestination != null ? resourceHeapIncomeDestination.Destination : DefaultHeapDestination;

			pushFlyingIncome(instance);
		}

		private void startEmitCoroutineIfNeeded() {
			Log("startEmitCoroutineIfNeeded");
			if (EmitCoroutine == null) {
				Log("EmitCoroutine == null");
				EmitCoroutine = StartCoroutine(emitCoroutine());
			}
		}

		/// <summary>
		/// Вывод ресурсов набранных посредством подсыпки списка с ресами
		/// Если контроллер объекта не уничтожен, то выводим постепенно, если уничтожен, то разом
		/// </summary>
		public void emit(IAbstractObjectController objectController, IResources resources) {
			// For a live object the items are only queued, and the emit loop releases their icons
			// one by one over time.
			if (objectController.IsDestroyed) {
				emitImmediately(objectController, resources);
			} else {
				Queue<ResourceHeapIncomeItem> q = getObjectEmitQueue(objectController);
				
				foreach (IResource r in resources) {
					q.Enqueue(new ResourceHeapIncomeItem(r));
				}

				startEmitCoroutineIfNeeded();
			}
		}

		/// <summary>
		/// Вывод ресурсов из конкретной группы
		/// </summary>
		public void emit(IAbstractObjectController objectController, List<ResourceHeapIncomeItem> items) {
			if (objectController.IsDestroyed) {
				emitImmediately(objectController, items);
			} else {
				Queue<ResourceHeapIncomeItem> q = getObjectEmitQueue(objectController);
				
				foreach (ResourceHeapIncomeItem i in items) {
					q.Enqueue(i);
				}

				startEmitCoroutineIfNeeded();
			}
		}

		/// <summary>
		/// Вывод конкретного ресурса из контроллера объекта
		/// </summary>
		public void emitImmediately(IAbstractObjectController objectController, IResource resource) {
			// Immediate emits skip the queue and the interval, so their icons appear now even
			// while queued items of the same object are still waiting.
			internalEmit(objectController, new ResourceHeapIncomeItem(resource));
		}

		/// <summary>
		/// Вывод ресурса из контроллера объекта с задаваемым смещением
		/// </summary>
		public void emitImmediately(IAbstractObjectController objectController, ResourceHeapIncomeItem item) {
			internalEmit(objectController, item);
		}

		/// <summary>
		/// Вывод ресурсов набранных посредством подсыпки списка с ресами
		/// </summary>
		public void emitImmediately(IAbstractObjectController objectController, IResources resources) {
			foreach (IResource res in resources) {
				internalEmit(objectController, new ResourceHeapIncomeItem(res));
			}
		}

		/// <summary>
		/// Вывод ресурсов из конкретной группы
		/// </summary>
		public void emitImmediately(IAbstractObjectController objectController, List<ResourceHeapIncomeItem> items) {
			foreach (ResourceHeapIncomeItem i in items) {
				internalEmit(objectController, i);
			}
		}

		/// <summary>
		/// Вывод ресурса из контроллера объекта с задаваемым смещением; если объект уничтожен, ресурс выводится сразу
		/// </summary>
		public void emit(IAbstractObjectController objectController, ResourceHeapIncomeItem item) {
			if (objectController.IsDestroyed) {
				emitImmediately(objectController, item);
			} else {
				getObjectEmitQueue(objectController).Enqueue(item);
				startEmitCoroutineIfNeeded();
			}
		}

		/// <summary>
		/// The given position is assigned to the icon as is, with no WorldToScreenPoint projection,
		/// unlike internalEmit.
		/// </summary>
		public void emit(Vector3 itemWorldPos, IResource resource) {
			ResourceHeapIncomeUIController instance = ResourceHeapIncomePool.Get();
			
			RectTransform incomeRelativeTransform = instance.transform as RectTransform;
			incomeRelativeTransform.SetParent(IncomesContainer, false);
			
			incomeRelativeTransform.position = itemWorldPos;

			instance.Icon.overrideSprite = spritesLoader.LoadSprite(resource.Kind);

			ResourceHeapIncomeDestinationPair resourceHeapIncomeDestination = HeapIncomeCustomDestinations == null ? null : Array.Find(HeapIncomeCustomDestinations, destination => destination.Resource.GetType() == resource.GetType());

			instance.Resource = resource;
			instance.Destination = resourceHeapIncomeDestination != null ? resourceHeapIncomeDestination.Destination : DefaultHeapDestination;

			pushFlyingIncome(instance);
		}
		#endregion

		private IEnumerator AnimateIncomesCoroutine()
        {
            // Every flying icon is updated, and those no longer Flying are removed. The index
            // advances only when nothing was removed, so no entry is skipped. Between passes the
            // loop waits for a fixed update, and it ends once the list is empty.
            while (flyingIncomes.Count > 0)
            {
                int i = 0;
                while (i < flyingIncomes.Count)
                {
                    flyingIncomes[i].updatePosition();
                
                    if (!flyingIncomes[i].Flying)
                    {
                        flyingIncomes.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                yield return new WaitForFixedUpdate();
            }

            animateIncomesCoroutine = null;
        }

        public void pushFlyingIncome(ResourceHeapIncomeUIController resourceHeapIncomeUIController)
        {
            flyingIncomes.Add(resourceHeapIncomeUIController);
            if (animateIncomesCoroutine == null)
            {
                animateIncomesCoroutine = StartCoroutine(AnimateIncomesCoroutine());
            }
        }

        public void reset()
        {
			// StopAllCoroutines skips the coroutines' own cleanup, so their handles are nulled
			// here to let later emits restart them.
			StopAllCoroutines();
            EmitCoroutine = null;
            animateIncomesCoroutine = null;
            // Pending queued items are dropped without being emitted.
            EmitQueues.Clear();

            while (flyingIncomes.Count > 0) {
                flyingIncomes[0].destroy();
                flyingIncomes.RemoveAt(0);
            }
        }
    }
}
