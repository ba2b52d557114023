/*
 * Controls the trader building. It shows an orders icon while order notifications report that an
 * order can be completed. It listens for the Appeared and Disappeared events only while enabled.
 * Its interactor opens the orders UI when an Idle trader is focused. Logging is switched off in
 * Awake.
 */
using Lazy;
using Models;

namespace Controllers
{
    public class TraderController : BuildingController
    {
        private LazyDependency<UIControllers.TraderUIControllersBank> _traderUIControllersBank
            = new LazyDependency<UIControllers.TraderUIControllersBank>();
        
        protected UIControllers.TraderUIControllersBank traderUIControllersBank { get { return _traderUIControllersBank.Force; } }
        
        protected override void Awake()
        {
            base.Awake();
            
            Loggable = false;
        }
        
        protected override IObjectInteractor createDefaultInteractor()
        {
            return new TraderInteractor(this);
        }

        /// <summary>
        /// These events fire only when the completable state changes. A trader enabled after
        /// Appeared has fired therefore shows no icon until the next change.
        /// </summary>
        void OnEnable()
        {
            Events.GameEvents.OrdersForComplete[Events.NotificationEventType.Appeared] += OnOrdersForCompleteAppeared;
            Events.GameEvents.OrdersForComplete[Events.NotificationEventType.Disappeared] += OnOrdersForCompleteDisappeared;
        }
        
        void OnDisable()
        {
            Events.GameEvents.OrdersForComplete[Events.NotificationEventType.Appeared] -= OnOrdersForCompleteAppeared;
            Events.GameEvents.OrdersForComplete[Events.NotificationEventType.Disappeared] -= OnOrdersForCompleteDisappeared;
        }

        void OnOrdersForCompleteAppeared()
        {
            // Appeared puts the orders icon in place of the current UI.
            replaceUI(traderUIControllersBank.OrdersIcon);
        }
        
        void OnOrdersForCompleteDisappeared()
        {
            // Disappeared removes every UI element of the icon's type, not just a single instance.
            RemoveAllUIByType(traderUIControllersBank.OrdersIcon.GetType());
        }
        
        public class TraderInteractor : BuildingInteractor<TraderController>
        {
			private LazyDependency<UIControllers.OrdersUIController> _ordersUIController
                = new LazyDependency<UIControllers.OrdersUIController>();
            
            public TraderInteractor(TraderController controller) : base(controller)
            {
            }
            
			protected UIControllers.OrdersUIController ordersUIController { get { return _ordersUIController.Force; } }
            
            public override void OnFocused()
            {
                base.OnFocused();
                
                // Only the Idle state opens the orders UI; other states get the base focus
                // behaviour alone.
                switch(controller.Model.State) {
                case BuildingState.Idle:
                    ordersUIController.display();
                    break;
                }
            }
        }
    }
}
