/*
 * Base MonoBehaviour for placed world objects, parameterised by its model type. It owns the model,
 * finds the object's renderers, and lazily creates an interactor, a stardust controller and the
 * offsets the prince flies to around the object. The embedded interactor handles tap and focus,
 * and collects pending stardust on a tap before doing anything else. The embedded stardust
 * controller keeps the model's stardust count in step with the stardust icon on the object and
 * with the collect-all button. An initialize overload has to run before anything that reads Model.
 */
using proto.model;
using System;
using UIControllers;
using UIControllers.FallingResourceHeap;
using FallingResourceHeapUIController = UIControllers.FallingResourceHeap.FallingResourceHeapUIController;
using UnityEngine;
using GameEvents = Events.GameEvents;
using UIEventBank = Events.UserEventType;
using Utils;
using Lazy;
using Models;
using IoC;

namespace Controllers {
	public abstract class AbstractObjectController<TModel>: WithUIStackController, IAbstractObjectController
		, IPrinceRequester where TModel
		: IAbstractObjectModel, new() {
		/// <summary>
		/// Set only by the initialize overloads through the Model setter, and null until one of
		/// them has run.
		/// </summary>
		private TModel model;
		/// <summary>
		/// Built in Awake and reset whenever this object takes the prince over, so ArrivePosition
		/// starts again from the first offset.
		/// </summary>
		private SimpleLazy<PrinceFlyNearbyPositionOffsets> princeFlyNearbyPositionOffsets;
		/// <summary>
		/// Built on first use of NextResourceHeapCellOffset and kept after that, so Model.Size has
		/// to be final by then.
		/// </summary>
		private ResourceHeapCellOffset[] resourceHeapCellOffsets;
		protected Renderer[] renderers;
		protected IObjectAnimationController animationController;
		protected IObjectInteractor interactor;
		protected IObjectStardustController stardustController;
		/// <summary>
		/// Each of these dependencies is resolved on the first read of its Force property, through
		/// the protected getters below.
		/// </summary>
		private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
		private LazyDependency<PrinceController> _princeController = new LazyDependency<PrinceController>();
		private LazyDependency<FallingResourceHeapUIController> _fallingResourceHeapUIController = new LazyDependency<FallingResourceHeapUIController>();
		private LazyDependency<ObjectsCommonUIControllersBank> _objectsCommonUIControllersBank = new LazyDependency<ObjectsCommonUIControllersBank>();

		IAbstractObjectModel IAbstractObjectController.Model { get { return Model; } }

		protected override void Awake() {
			base.Awake();
			this.IsDestroyed = false;
			// Passing false skips renderers that are inactive at Awake, so they are never counted
			// by IsRendererVisible.
			renderers = GetComponentsInChildren<Renderer>(false);
			princeFlyNearbyPositionOffsets = new SimpleLazy<PrinceFlyNearbyPositionOffsets>(
				() => new LazyInitializerResult<PrinceFlyNearbyPositionOffsets>(
					new PrinceFlyNearbyPositionOffsets(this)
				)
			);
		}

		/// <summary>
		/// Called by the Interactor getter the first time it is read with no interactor set, so
		/// subclasses can supply their own type.
		/// </summary>
		protected virtual IObjectInteractor createDefaultInteractor() {
			return new AbstractObjectInteractor<AbstractObjectController<TModel>>(this);
		}

		public bool IsRendererVisible {
			get {
				// True as soon as any renderer collected in Awake is seen by some camera.
				return Array.Exists(renderers, renderer => renderer.isVisible);
			}
		}

		/// <summary>
		/// Lists the cells along one side and then up the far edge, one per cell without repeats.
		/// For Size 3×2 the array holds 3+2-1=4 entries: (1,0),(2,0),(3,0),(3,1).
		/// </summary>
		private void generateResourceHeapCellOffsets() {
			if (resourceHeapCellOffsets != null) return;
			resourceHeapCellOffsets = new ResourceHeapCellOffset[Model.Size.X+Model.Size.Y-1];
			int idx = 0;
			for(int i = 0; i < Model.Size.X; i++)
				resourceHeapCellOffsets[idx++] = new ResourceHeapCellOffset(i+1, 0);
			for(int i = 1; i < Model.Size.Y; i++)
				resourceHeapCellOffsets[idx++] = new ResourceHeapCellOffset(Model.Size.X, i);
		}

		public virtual void place(Transform location, Grid.GridCell cell) {
			// worldPositionStays is false, so the local transform is kept and then set from the
			// grid cell.
			transform.SetParent(location, false);
			cell.apply(transform);
		}

		public virtual void initialize(string kind, string kindToDisplay = null) {
			this.Model = new TModel();
			Model.initialize(kind, kindToDisplay);
		}

		public virtual void initialize(
			PObj source,
			bool inactive = false,
			string kindToDisplay = null
		) {
			// The model is fully initialized before it is assigned, so Model never holds a
			// half-built instance.
			var model = new TModel();
			model.initialize(source, inactive, kindToDisplay);
			Model = model;
			// Reading the property creates the default stardust controller now that a model
			// exists, and its constructor starts tracking any stardust the model already holds.
			IObjectStardustController stardustController = StardustController;
		}

		public virtual void initialize(TModel model) {
			Model = model;
			IObjectStardustController stardustController = StardustController;
		}

		public IObjectAnimationController AnimationController {
			get {
				return GetComponentInChildren<IObjectAnimationController>();
			}
		}

		public virtual void destroy() {
			// The flag is set first so that IAbstractObjectController.IsDestroyed reports true
			// during the unbind and stardust steps that follow.
			IsDestroyed = true;
			Destroy(this.gameObject);
			worldController.unbindObjectFromPosition(this);
			StardustController.objectDestoroyed();
		}
			
		public ResourceHeapCellOffset NextResourceHeapCellOffset {
			get {
				generateResourceHeapCellOffsets();
				// Takes the first offset that has no heap. When every offset has one, Random.Range
				// with an exclusive upper bound picks any index from 0 to Length-1.
				int freeOffsetIdx = Array.FindIndex(resourceHeapCellOffsets, resourceHeapCellOffset => resourceHeapCellOffset.heapsCount == 0);
				return resourceHeapCellOffsets[freeOffsetIdx == -1 ? UnityEngine.Random.Range(0, resourceHeapCellOffsets.Length) : freeOffsetIdx];
			}
		}

		protected UIControllers.ObjectsCommonUIControllersBank getObjectsCommonUIControllersBank() {
			return objectsCommonUIControllersBank;
		}

		virtual protected void requestPrinceIfNeeded() {
			// Takes the prince over when no one holds it, when another object holds it, or when
			// the interactor asks to keep focus, even if this object already holds it.
			if (princeController.Requester == null || !princeController.Requester.BelondsToObject(this) || Interactor.KeepInFocus) {
				princeFlyNearbyPositionOffsets.Force.reset();
				princeController.PrinceSettings = PrinceSettings.Default;
				princeController.Requester = this;
			}
		}

		public void OnPrinceArrived() {
			if (Interactor.KeepInFocus) {
				// While focus is kept, the prince is asked for again with other settings, so it
				// stays on this object instead of running postflight.
				princeController.PrinceSettings = PrinceSettings.create(0.1f);
				princeController.Requester = this;
			} else {
				princeController.postflight();
			}
		}

		public bool BelondsToObject(IAbstractObjectController objectController) {
			return this.Equals(objectController);
		}

		public Position ArrivePosition {
			get {
				// Each read moves the offset sequence forward, so successive arrivals land on
				// different spots near Model.Position.
				return Model.Position.clone(princeFlyNearbyPositionOffsets.Force.moveNext());
			}
		}

		public virtual void activate() {
			this.gameObject.SetActive(true);
		}

		public virtual void disactivate() {
			this.gameObject.SetActive(false);
		}

		public virtual TModel Model {
			get { return this.model; }
			protected set { this.model = value; }
		}
			
		protected void localNofit(string msg, double _delaySeconds, double _minDelaySeconds = 120)
		{
			double DelaySeconds = _delaySeconds;

            // The notification id is Model.Id as a string. tryCancelLocalNotif builds the same id,
            // so it cancels what this method scheduled.
            IoCContainer.Resolve<LocalNotificationsController>().ScheduleLocalNotificationForUserAction
					(string.Empty + Model.Id, msg, DelaySeconds);
		}


        protected void tryCancelLocalNotif() {
            IoCContainer.Resolve<LocalNotificationsController>().TryCancelScheduledNotificationOnUserActionByObjId
					(string.Empty + Model.Id);
		}
			
		virtual public void allResourceIncomesEmited() {}
			
		protected WorldController worldController {
			get { return _worldController .Force; }
		}
		protected PrinceController princeController {
			get { return _princeController .Force; }
		}
		protected FallingResourceHeapUIController fallingResourceHeapUIController {
			get { return _fallingResourceHeapUIController.Force; }
		}
		protected ObjectsCommonUIControllersBank objectsCommonUIControllersBank {
			get { return _objectsCommonUIControllersBank.Force; }
		}


		/// <summary>
		/// The default interactor is created on the first read. A value set here replaces it.
		/// </summary>
		public IObjectInteractor Interactor { 
			get {
				if (interactor == null)
					interactor = createDefaultInteractor();
				return interactor; 
			} 
			set {
				interactor = value;
			} 
		}

		/// <summary>
		/// Created on the first read with this controller, so Model has to be set before that,
		/// because the constructor reads Model.Stardust.
		/// </summary>
		public IObjectStardustController StardustController { 
			get {
				if (stardustController == null)
					stardustController = new DefaultObjectStardustController<AbstractObjectController<TModel>>(this);
				return stardustController;
			} 
			set {
				stardustController = value;
			} 
		}

		Transform IAbstractObjectController.transform {
			get { return this.transform; }
		}

		GameObject IAbstractObjectController.gameObject {
			get { return this.gameObject; }
		}

		bool IAbstractObjectController.IsDestroyed {
			get { return this.IsDestroyed; }
		}

		/// <summary>
		/// Default tap and focus behaviour. Subclasses override the protected hooks and the
		/// KeepInFocus and Focusable properties.
		/// </summary>
		public class AbstractObjectInteractor<T>: IObjectInteractor
			where T: AbstractObjectController<TModel>
		{
			protected T controller;

			public AbstractObjectInteractor(T controller) {
				this.controller = controller;
			}

			public void OnTapped () {
				// When stardust is pending, a tap collects it and the controller task is skipped.
				// The view task runs in both cases.
				if (controller.Model.Stardust.HasValue) {
					controller.StardustController.collect(byTap: true);
				} else {
					OnTappedControllerTask();
				}
				OnTappedViewTask();
			}

			/// <summary>
			/// Shows the locked panel only for an inactive model, with its text key built from the
			/// location, such as "locked_exp_" + 2. The return value lets overrides stop further
			/// handling.
			/// </summary>
			protected bool OnFocusedWithinLockedLocation() {
				if (controller.Model.Inactive) {
					var vc = controller.objectsCommonUIControllersBank.lockedObjectUIController;
					vc.viewModel = new LockedObjectUIViewModel(
						controller.Model.kindToDisplay,
						new TextConstraintViewModel(
							"locked_exp_" + controller.Model.Position.Location
						)
					);
					controller.pushUI<LockedObjectUIController>(vc);
				}
				return controller.Model.Inactive;
			}

			public virtual void OnFocused() {
				OnFocusedWithinLockedLocation();
			}

			public virtual void OnLostFocus() {
				controller.popUI<IEmbracingUIController>();
			}

			public virtual bool KeepInFocus { get {
				return false;
			} }

			protected virtual void OnTappedViewTask() {
				
			}

			protected virtual void OnTappedControllerTask() {
				
			}

			public virtual bool Focusable { get {
				return false;
			} }
		}

		public class DefaultObjectStardustController<T>: IObjectStardustController
			where T: AbstractObjectController<TModel>
		{
			T controller;
			private LazyDependency<CollectAllStardustsButtonUIController> _collectAllStardustsButtonUIController = new LazyDependency<CollectAllStardustsButtonUIController>();
			protected CollectAllStardustsButtonUIController collectAllStardustsButtonUIController {
				get { return _collectAllStardustsButtonUIController .Force; }
			}

			public DefaultObjectStardustController(T controller) {
				this.controller = controller;
				// An object that already holds stardust is registered with the collect-all button
				// and gets its icon right away.
				if (controller.Model.Stardust.HasValue)
					stardustAmountIncreased();
			}
				
			protected void stardustAmountIncreased() {
				collectAllStardustsButtonUIController.trackStardustHolder(controller);
				refreshStardustIcon();
			}

			protected void refreshStardustIcon() {
				var vc = controller.peekUI<FallStardustsIconUIController>();
				if (controller.Model.Stardust.HasValue) {
					int s = controller.Model.Stardust.Value;
					if (vc == null)
						vc = controller.pushUI<UIControllers.FallStardustsIconUIController>(controller.objectsCommonUIControllersBank.StardustIconUIController);
					// Maps the count to an icon state: 1–2 gives A, 3–5 gives B, and anything
					// else, including 0 or more than 5, gives C. For example 4 gives B.
					if (s >= 1 && s <= 2)
						vc.SetState(FallStardustsIconState.A);
					else if (s >= 3 && s <= 5)
						vc.SetState(FallStardustsIconState.B);
					else
						vc.SetState(FallStardustsIconState.C);
				} else {
					controller.popUI<FallStardustsIconUIController>();
				}
			}

			public void add(int amount) {
				// A null count becomes the amount itself. For example null + 3 gives 3, and 2 + 3
				// gives 5.
				controller.Model.Stardust = controller.Model.Stardust.HasValue ? controller.Model.Stardust.Value + amount : amount;
				stardustAmountIncreased();
			}

			public void collect(bool byTap) {
				if (!controller.Model.Stardust.HasValue)
					return;
				// The whole pending amount is emitted as one falling heap.
				controller.fallingResourceHeapUIController.emit(controller, Stardust.create(controller.Model.Stardust.Value));
				// Only a tap sends the collect request and removes this object from the
				// collect-all button; other callers only get the heap and the reset.
				if (byTap) {
					new CollectStardustRequest().run(controller);
					collectAllStardustsButtonUIController.untrackStardustHolder(controller);
				}
				// Clearing the count before refreshing makes refreshStardustIcon pop the icon.
				controller.Model.Stardust = null;
				refreshStardustIcon();
			}

			/// <summary>
			/// Removes this object from the collect-all button so it is no longer tracked once the
			/// object is gone.
			/// </summary>
			public void objectDestoroyed() {
				collectAllStardustsButtonUIController.untrackStardustHolder(controller);
			}
		}
	}
}
