/*
 * Controls the storage building and registers it in the container. While the storage is Idle, it
 * shows a full icon when the warehouse is nearly full and clears the icon otherwise. The icon is
 * rechecked at Start and on every resource change or warehouse unload. Focusing an Idle storage
 * opens the warehouse UI. Approving an upgrade extends the warehouse capacity.
 */
using Lazy;
using Models;

namespace Controllers
{
    public class StorageController : BuildingController, IAbstractObjectController,
        IPurchasableObjectController, IUpgradableObjectController, IWithUIStack
    {
        public static string Kind = "bl_storage";
        public static Position Position = new Position(12, 14);
        public static Position TutorialHintPosition = new Position(13, 15);
        
        /// <summary>
        /// These dependencies are read only through the Force-based properties below.
        /// </summary>
        private LazyDependency<WarehouseStateController> _warehouseStateController
            = new LazyDependency<WarehouseStateController>();
        private LazyDependency<TutorialController> _tutorialController
            = new LazyDependency<TutorialController>();
        private LazyDependency<UIControllers.StorageUIControllersBank> _storageUIControllersBank
            = new LazyDependency<UIControllers.StorageUIControllersBank>();

        protected WarehouseStateController warehouseStateController { get { return _warehouseStateController.Force; } }
        protected TutorialController tutorialController { get { return _tutorialController.Force; } }
        protected UIControllers.StorageUIControllersBank storageUIControllersBank { get { return _storageUIControllersBank.Force; } }

        protected override void Awake()
        {
            base.Awake();
            IoC.IoCContainer.RegisterInstance(this);
        }

        protected override void Start()
        {
            base.Start();
            
            // At Start the icon is refreshed only for an Idle storage; in other states no icon
            // appears until a later event.
            if (Model.State == BuildingState.Idle) {
                refreshIcon();
            }
        }

        /// <summary>
        /// Handlers attach while the component is enabled and detach when it is disabled, so a
        /// disabled storage ignores these events.
        /// </summary>
        void OnEnable()
        {
            Events.GameEvents.Resource[Events.ResourceEventType.Changed] += onResourceChanged;
            Events.GameEvents.Warehouse[Events.WarehouseEventType.Unload] += onWarehouseUnload;
        }

        void OnDisable()
        {
            Events.GameEvents.Resource[Events.ResourceEventType.Changed] -= onResourceChanged;
            Events.GameEvents.Warehouse[Events.WarehouseEventType.Unload] -= onWarehouseUnload;
        }

        void onResourceChanged(IResource resource)
        {
            refreshIcon();
        }

        void onWarehouseUnload()
        {
            refreshIcon();
        }

        protected override IObjectInteractor createDefaultInteractor()
        {
            return new StorageInteractor(this);
        }

        public class StorageInteractor : BuildingInteractor<StorageController>
        {   
            private LazyDependency<UIControllers.WarehouseUIController> _warehouseUIController
                = new LazyDependency<UIControllers.WarehouseUIController>();
            
            public StorageInteractor(StorageController controller) : base(controller)
            {
            }

            protected UIControllers.WarehouseUIController warehouseUIController { get { return _warehouseUIController.Force; } }
            
            public override void OnFocused()
            {
                base.OnFocused();
                
                // Only an Idle storage opens the warehouse UI; in other states, only the base
                // focus behaviour runs.
                switch(controller.Model.State) {
                case BuildingState.Idle:
                    warehouseUIController.display();
                    break;
                }
            }
        }

        public void updrageApproved()
        {
			warehouseStateController.capacityExtended();
        }

        /// <summary>
        /// The building counts as built in the Rewarded and Idle states, and in no other state.
        /// </summary>
        public bool Built {
            get {
                switch(Model.State) {
                case BuildingState.Rewarded:
                case BuildingState.Idle:
                    return true;
                default:
                    return false;
                }
            }
        }

        /// <summary>
        /// Assigned producer events are ignored here.
        /// </summary>
        public override ProducerEvent Event { set{ /* do nothing */ } }
        
        public void ShowOverAnimation()
        {
            AnimationController.tapped();
        }

        void refreshIcon()
        {
            // In states other than Idle, refreshIcon leaves the UI unchanged.
            switch(Model.State) {
            case BuildingState.Idle:
                // When the warehouse is nearly full, the full icon replaces the current UI;
                // otherwise popUI runs, whether or not an icon is showing.
                if(warehouseStateController.nearlyFull) {
                    replaceUI(storageUIControllersBank.FullIcon);
                } else {
                    popUI();
                }
                break;
            }
        }
    }
}
