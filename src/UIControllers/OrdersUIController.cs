/*
 * Dialog that shows the user's orders in a fixed pool of OrderUIController children collected on
 * the first refresh while displayed. refresh binds order i to pool slot i and activates it, then
 * deactivates the rest. OnForeground fully refreshes the active slots up to the first inactive
 * one. findOrderUIController returns the slot bound to a model.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityDI;
using Controllers;
using IoC;
using Lazy;

namespace UIControllers
{
	public class OrdersUIController : DialogUIController
	{
		private Lazy.LazyDependency<UserController> _userController = new Lazy.LazyDependency<UserController>(true);
		protected UserController userController { 
			get {
				return _userController.Force;
			}
		}

		protected TutorialHandUIController tutorialHandUIController { 
			get {
				return _tutorialHandUIController.Force;
			}
		}
		private LazyDependency<TutorialHandUIController> _tutorialHandUIController = new LazyDependency<TutorialHandUIController>();

		public Transform Orders;
		public OrderUIController OrderPrototype;

		private List<OrderUIController> OrderUIControllersPool;

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}

		public void refresh()
		{
			if (Displayed)
			{
				// GetComponentsInChildren without includeInactive collects only entries active at
				// that moment; there must be at least as many slots as orders.
				if (OrderUIControllersPool == null) OrderUIControllersPool = new List<OrderUIController>(GetComponentsInChildren<OrderUIController>());

				var orders = userController.Model.Orders;
				{
					OrderUIController orderUIController;
					for (int i = 0; i < orders.Count; i++)
					{
						orderUIController = OrderUIControllersPool[i];
						orderUIController.IsActive = true;
						orderUIController.setModel(orders[i]);
					}
				}

				// For example, with 3 orders and 5 slots, slots 3 and 4 are deactivated.
				for (int i = orders.Count; i < OrderUIControllersPool.Count; i++)
				{
					OrderUIControllersPool[i].IsActive = false;
				}
			}
		}

		public override void OnForeground()
		{
			base.OnForeground();
			// Stopping at the first inactive slot relies on refresh keeping active slots at the
			// front.
			foreach (var item in OrderUIControllersPool)
			{
				if (item.IsActive)
				{
					item.refresh(true);
				}
				else
				{
					break;
				}
			}
		}

		public override void display()
		{
			base.display();
			refresh();
		}

		public OrderUIController findOrderUIController(Models.OrderModel orderModel)
		{
			// Matches by reference; returns null when no slot holds that model.
			return OrderUIControllersPool.Find(orderUIController => orderUIController.getModel() == orderModel);
		}
	}
}
