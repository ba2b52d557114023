/*
 * Runs a building through its life cycle of ruins, construction, reward and idle, switching which
 * of three child objects (finished model, ruins, scaffold) is active and which UI is pushed for
 * each BuildingState. Every state change made in this class goes through the write-only State
 * property, which stores the value in the model and then calls updateDependingOnState to refresh
 * the visuals. The view is first set up one frame after Start by a coroutine. The nested
 * BuildingInteractor turns taps and focus into calls on the controller. When the model reaches
 * Idle, Craft or CraftFinished with Crafter set, the component replaces itself with a
 * CrafterController on the same game object.
 */
using System;
using System.Collections;
using UnityEngine;
using Prefabs;
using Models;
using Lazy;
using Utils;
using IoC;
using Grid;
using UIControllers;
using PrinceCamera;

namespace Controllers
{
    public class BuildingController :
        ProducerController<
            BuildingModel,
            BuildingNetworkHelper,
            BuildingUIControllersBank
        >
    {
        private LazyDependency<CameraPlanetViewGesturesContext> _cameraPlanetViewGesturesContext = new LazyDependency<CameraPlanetViewGesturesContext>();
        protected CameraPlanetViewGesturesContext cameraPlanetViewGesturesContext { get { return _cameraPlanetViewGesturesContext.Force; } }

        /// <summary>
        /// Resolves on its first Force to the child found by the "Object" tag; this is the object
        /// shown when the building is complete or locked.
        /// </summary>
        private SimpleLazy<GameObject> building;

        /// <summary>
        /// Built from prefabs only when first forced, but every state except BeforeSale forces the
        /// scaffold, so even an Idle building creates it just to hide it.
        /// </summary>
        private SimpleLazy<GameObject> scaffold;
        private SimpleLazy<GameObject> ruins;


        protected override void Awake()
        {
            base.Awake();

            // The initializers call the virtual create methods, so a subclass can supply its own
            // ruins or scaffold, and nothing is instantiated until a state first needs it.
            scaffold = new SimpleLazy<GameObject>(() => new LazyInitializerResult<GameObject>(createScaffold()));
            ruins = new SimpleLazy<GameObject>(() => new LazyInitializerResult<GameObject>(createRuins()));
            building = new SimpleLazy<GameObject>(
                () => new LazyInitializerResult<GameObject>(
                    gameObject.findFirstChildWithTag<Transform>("Object", true).gameObject
                )
            );
        }

        protected virtual GameObject createScaffold()
        {
            return PrefabsFactory.createBuildingScaffold(this).gameObject;
        }

        protected virtual GameObject createRuins()
        {
            return PrefabsFactory.createBuildingRuins(this).gameObject;
        }

        protected override IObjectInteractor createDefaultInteractor()
        {
            return new BuildingInteractor<BuildingController>(this);
        }

        /// <summary>
        /// Waits one frame after Start before building the view.
        /// </summary>
        private IEnumerator lateStart()
        {
            yield return null;
            initializeView();
        }

        protected override void Start()
        {
            base.Start();
            StartCoroutine(lateStart());
        }

        protected virtual void initializeView()
        {
            // A locked building always shows its finished model, whatever its saved state, and
            // pushes no UI.
            if (Locked)
            {
                scaffold.Force.SetActive(false);
                ruins.Force.SetActive(false);
                building.Force.SetActive(true);
            }
            else
            {
                // Visuals are set before UI is pushed; the BeforeSale, Idle, Craft and
                // CraftFinished states push nothing here.
                updateDependingOnState();

                switch (Model.State)
                {
                    case BuildingState.Ruins:
                        pushRuinsIcon();
                    break;

                    case BuildingState.Construction:
                        pushUI<UIControllers.AbstractObjectUIController>(UIControllersBank.Production);
                    break;

                    case BuildingState.Rewarded:
                        pushUI<UIControllers.AbstractObjectUIController>(UIControllersBank.Product);
                    break;
                }
            }
        }

        /// <summary>
        /// Maps each state to visible children: Ruins shows ruins only, Construction shows ruins
        /// and scaffold, Rewarded shows building and scaffold. Idle, Craft and CraftFinished hide
        /// only the scaffold. BeforeSale leaves everything as it was.
        /// </summary>
        protected virtual void updateDependingOnState()
        {
            switch (Model.State)
            {
                case BuildingState.BeforeSale:
                break;

                case BuildingState.Ruins:
                    building.Force.SetActive(false);
                    ruins.Force.SetActive(true);
                    scaffold.Force.SetActive(false);
                break;

                case BuildingState.Construction:
                    building.Force.SetActive(false);
                    ruins.Force.SetActive(true);
                    scaffold.Force.SetActive(true);
                break;

                case BuildingState.Rewarded:
                    building.Force.SetActive(true);
                    ruins.Force.SetActive(false);
                    scaffold.Force.SetActive(true);
                break;

                case BuildingState.Idle:
                case BuildingState.Craft:
                case BuildingState.CraftFinished:
                    scaffold.Force.SetActive(false);

                    // A crafter-capable building stops being a BuildingController here, so code
                    // after this call must not expect this component to stay alive.
                    if (Model.Crafter)
                    {
                        transformToCrafter();
                    }
                break;
            }
        }

        /// <summary>
        /// The new CrafterController is assembled, given the same model and Event, and only then
        /// swapped in for this component in the world position binding. Destroy(this) removes only
        /// this component, not the game object or its children, and Unity completes the removal at
        /// the end of the frame.
        /// </summary>
        void transformToCrafter()
        {
            var crafter = gameObject.AddComponent<CrafterController>();

            var controllersFactory = IoCContainer.Resolve<IObjectControllersFactory>();
            controllersFactory.assembleController(crafter);

            crafter.initialize(Model);
            if (Event != null) crafter.Event = Event;

            var worldController = IoCContainer.Resolve<WorldController>();

            worldController.unbindObjectFromPosition(this);
            worldController.bindObjectToPosition(crafter);

            stardustController.objectDestoroyed();
            Destroy(this);
        }

        /// <summary>
        /// Adds the speed-up UI on top of whatever the base production UI task pushed.
        /// </summary>
        protected override void startProductionUITask()
        {
            base.startProductionUITask();
            pushUI<UIControllers.AbstractObjectUIController>(UIControllersBank.Speedup);
        }

        /// <summary>
        /// The state becomes Construction before the base call so the scaffold is already showing.
        /// A UserControllerResourceException puts the building back to Ruins and is rethrown so the
        /// caller still sees the failure.
        /// </summary>
        public override void startProduction(INotEnoughtResourcesContext notEnoughContext = null)
        {
            try
            {
                State = BuildingState.Construction;
                base.startProduction(notEnoughContext);

                // Unity's integer Random.Range excludes its upper bound, so the key ends in 1 or
                // 2, for example "building_notification_2".
                localNofit(IoCContainer.Resolve<LocalizationController>()["building_notification_" + UnityEngine.Random.Range(1, 3)], Model.Producer.ProgressTime, 120d);
            }
            catch (UserControllerResourceException)
            {
                State = BuildingState.Ruins;
                throw;
            }
        }

        /// <summary>
        /// Rewarded is set before the base speed-up. Any exception restores Construction and is
        /// swallowed, so callers get no failure signal.
        /// </summary>
        public override void speedupProduction()
        {
            try
            {
                State = BuildingState.Rewarded;
                base.speedupProduction();

                tryCancelLocalNotif();
            }
            catch
            {
                State = BuildingState.Construction;
            }
        }

        /// <summary>
        /// The building turns Idle only after the base collect succeeds. A
        /// WarehouseStateControllerException is logged and leaves the building in Rewarded, so the
        /// product can be collected again.
        /// </summary>
        public override void collectProduct()
        {
            try
            {
                base.collectProduct();
                turnIdle();
            }
            catch (WarehouseStateControllerException exception)
            {
                LogException(exception);
            }
        }

        /// <summary>
        /// Because this goes through State, a model with Crafter set is turned into a
        /// CrafterController here. For example, collecting the reward of a crafter building goes
        /// Rewarded, then Idle, and the scaffold hides before the swap.
        /// </summary>
        public void turnIdle()
        {
            State = BuildingState.Idle;
        }

        /// <summary>
        /// Any producer event that reaches here marks the building Rewarded and swaps the top UI
        /// for the product UI.
        /// </summary>
        protected override void handleEvent(ProducerEvent ev)
        {
            base.handleEvent(ev);

            State = BuildingState.Rewarded;
            replaceUI(UIControllersBank.Product);
        }

        public override void preSale()
        {
            base.preSale();
            State = BuildingState.BeforeSale;
        }

        /// <summary>
        /// After the base sale the building drops to ruins, gets the ruins icon, pulls the camera
        /// onto itself and plays a tap on the ruins if that object has an animation controller.
        /// </summary>
        public override void sold()
        {
            base.sold();

            State = BuildingState.Ruins;
            pushRuinsIcon();

            cameraPlanetViewGesturesContext.focusOnObject(this);

            var animationController = ruins.Force.GetComponent<IObjectAnimationController>();
            if (animationController != null) animationController.tapped();
        }

        /// <summary>
        /// Setter only; readers use Model.State directly.
        /// </summary>
        protected virtual BuildingState State {
            set {
                Model.State = value;
                updateDependingOnState();
            }
        }

        /// <summary>
        /// The icon hangs off the ruins object while the finished model is hidden (Ruins and
        /// Construction), and off this object's own hierarchy in every other state.
        /// </summary>
        public override Transform IconContainer {
            get {
                switch (Model.State)
                {
                    case BuildingState.Ruins:
                    case BuildingState.Construction:
                        return ruins.Force.transform.findFirstChildWithTag("Object Icon", true);

                    default:
                        return this.findFirstChildWithTag("Object Icon", true);
                }
            }
        }

        protected virtual void pushRuinsIcon()
        {
            pushUI<UIControllers.AbstractObjectUIController>(UIControllersBank.RuinsIcon);
        }

        /// <summary>
        /// True unless the model is both available and has its conditions met; for example,
        /// Available with unmet conditions is locked.
        /// </summary>
        protected virtual bool Locked {
            get { return ! (Model.Available && Model.Conditions.Met); }
        }

        public override void destroy()
        {
            base.destroy();
        }

        /// <summary>
        /// Maps taps and focus on a building to controller calls and decides which UI appears for
        /// its state.
        /// </summary>
        public class BuildingInteractor<T> : PurchasableObjectInteractor<T>
            where T : BuildingController
        {
            private LazyDependency<HintsBank> _hintsBank = new LazyDependency<HintsBank>();
            protected HintsBank hintsBank { get { return _hintsBank.Force; } }

            public BuildingInteractor(T controller) : base(controller)
            {
            }

            /// <summary>
            /// A tap collects the product when Rewarded; in any other state it only asks for the
            /// prince if needed.
            /// </summary>
            protected override void OnTappedControllerTask()
            {
                base.OnTappedControllerTask();

                switch (controller.Model.State)
                {
                    case BuildingState.Rewarded:
                        controller.collectProduct();
                    break;

                    default:
                        controller.requestPrinceIfNeeded();
                    break;
                }
            }

            /// <summary>
            /// A building in a locked location shows nothing here. Otherwise an unavailable
            /// building shows a "coming_soon" locked panel, a building with unmet conditions shows
            /// its level and description, and an open building shows preproduction in Ruins or
            /// speed-up in Construction.
            /// </summary>
            public override void OnFocused()
            {
                if (OnFocusedWithinLockedLocation())
                {
                    return;
                }

                if (! controller.Model.Available)
                {
                    var lockedUIController = controller.getObjectsCommonUIControllersBank().lockedObjectUIController;

                    lockedUIController.viewModel = new LockedObjectUIViewModel(controller.Model.kindToDisplay, new AvailabilityConstaintViewModel("coming_soon"));

                    controller.pushUI<UIControllers.LockedObjectUIController>(lockedUIController);
                }
                else if (controller.Locked)
                {
                    var lockedUIController = controller.getObjectsCommonUIControllersBank().lockedObjectUIController;
                    // Uses the first level condition found; without one, an empty level constraint
                    // is shown. The description key is the model Kind followed by "_desc".
                    var levelCondition = controller.Model.Conditions.Find((condition) => condition is LevelConditionModel) as LevelConditionModel;
                    lockedUIController.viewModel = new LockedObjectUIViewModel(
                        controller.Model.kindToDisplay,
                        levelCondition != null ?
                            new LevelConstraintViewModel(levelCondition.Level.ToString()) :
                            new LevelConstraintViewModel(),
                        new TextConstraintViewModel(controller.Model.Kind + "_desc")
                    );
                    controller.pushUI<UIControllers.LockedObjectUIController>(lockedUIController);
                }
                else
                {
                    switch (controller.Model.State)
                    {
                        case BuildingState.Ruins:
                            controller.pushUI<UIControllers.AbstractObjectUIController>(controller.UIControllersBank.Preproduction);
                        break;
                        case BuildingState.Construction:
                            controller.pushUI<UIControllers.AbstractObjectUIController>(controller.UIControllersBank.Speedup);
                        break;
                    }
                }
            }

            /// <summary>
            /// The building stays in focus while locked or in any state other than Idle.
            /// </summary>
            public override bool KeepInFocus {
                get {
                    return controller.Locked ||  controller.Model.State != Models.BuildingState.Idle;
                }
            }

            /// <summary>
            /// Not focusable while stardust is set or a reward is waiting, so a tap in Rewarded
            /// collects instead of focusing.
            /// </summary>
            public override bool Focusable {
                get {
                    return ! controller.Model.Stardust.HasValue
                        && controller.Model.State != BuildingState.Rewarded;
                }
            }
        }
    }
}
