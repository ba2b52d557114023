/*
 * Tracks whether any order can be completed right now and turns changes in that answer into
 * notification events. Appeared fires only when the answer goes from no to yes, and Disappeared
 * only when it goes from yes to no. The instance registers itself in the container on Awake.
 * Checks do nothing until Init runs; after that, each resource Changed event triggers a recheck.
 */
using Events;
using Lazy;
using Models;
using Utils;

namespace Controllers
{
	public class OrdersNotificationsController : DependentBehaviour
	{
		private bool inited = false;
        private bool notificationActive = false;

        private LazyDependency<UserController> _userController
            = new LazyDependency<UserController>(true);

		protected UserController userController { get { return _userController.Force; } }
		
		protected override void Awake()
		{
			base.Awake();
			
			IoC.IoCContainer.RegisterInstance(this);
			
			Loggable = false;
		}

		public void Init()
		{
			// Init resets the flag, so the first check after it fires Appeared whenever an order
			// is ready, even if Appeared fired earlier.
			inited = true;
            notificationActive = false;
			CheckOrdersForComplete();
		}
		
		void OnEnable()
		{
			GameEvents.Resource[ResourceEventType.Changed] += resourceChanged;
		}
		
		void OnDisable()
		{
			GameEvents.Resource[ResourceEventType.Changed] -= resourceChanged;
		}

		bool HaveOrderForComplete()
		{
			var orders = userController.Model.Orders;
			foreach(var order in orders) {
                var orderResource = userController.getResource(order.Resource.Kind);
                // An order qualifies when it has no cooldown left and the user holds enough of its
                // resource kind. For example, an order needing 5 passes when the user holds
                // exactly 5.
                if(!order.CooldownTimeRest.HasValue && orderResource.Amount >= order.Resource.Amount) {
					return true;
				}
			}
			return false;
		}
		
		void resourceChanged(IResource resource)
		{
			CheckOrdersForComplete();
		}
		
		public void CheckOrdersForComplete()
		{
			if(!inited) {
				return;
			}
			
			var haveOrderForComplete = HaveOrderForComplete();
			
			// If the result matches the stored flag, the check only logs and fires no event.
			if(haveOrderForComplete && !notificationActive) {
				GameEvents.OrdersForComplete[NotificationEventType.Appeared].fire();
                notificationActive = true;
                Log("checkOrdersForComplete true");
			} else if(!haveOrderForComplete && notificationActive) {
				GameEvents.OrdersForComplete[NotificationEventType.Disappeared].fire();
                notificationActive = false;
                Log("checkOrdersForComplete false");
			} else {
                Log("checkOrdersForComplete nothing");
            }
		}
	}
}
