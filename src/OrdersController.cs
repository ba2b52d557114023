/*
 * Handles order actions and registers itself in the container. replaceOrder swaps or removes an
 * order in both the user's list and the UI, then rechecks notifications. orderComplete charges the
 * order's resource, pays its income, and then sends a completion request. Cooldown speedup charges
 * its cost, resets the cooldown and sends a request. Discard only sends a request.
 */
using System;
using Lazy;
using Controllers;
using Models;
using Events;
using UIControllers;
using Utils;

public class OrdersController : LoggableBehaviour
{
    private LazyDependency<OrdersUIController> _ordersUIController
        = new LazyDependency<OrdersUIController>();
    private LazyDependency<UserController> _userController
        = new LazyDependency<UserController>(true);
	private LazyDependency<OrdersNotificationsController> _ordersNotificationsController
		= new LazyDependency<OrdersNotificationsController>();

	protected OrdersUIController ordersUIController { get { return _ordersUIController.Force; } }
    protected UserController userController { get { return _userController.Force; } }
	protected OrdersNotificationsController ordersNotificationsController { get { return _ordersNotificationsController.Force; } }
    
    protected override void Awake()
    {
        base.Awake();
        
        IoC.IoCContainer.RegisterInstance(this);
    }
    
    public void replaceOrder(OrderModel orderToReplace, OrderModel replacement)
    {
        OrderUIController orderUIController = ordersUIController.findOrderUIController(orderToReplace);
        
        var orders = userController.Model.Orders;

        // The model removed is the one held by the UI controller that was found for
        // orderToReplace.
        var orderToRemove = orderUIController.getModel();

        // A null replacement deletes the order and deactivates its UI. Otherwise the replacement
        // takes the same list index, so order positions stay stable. The old order must be present
        // in the list.
        if(replacement == null) {
            orders.Remove(orderToRemove);
            orderUIController.IsActive = false;
        } else {
            orders[orders.IndexOf(orderToRemove)] = replacement;
            orderUIController.ReplaceModel = replacement;
        }
        // The recheck runs after the list changes, so the notification reflects the new set of
        // orders.
        ordersNotificationsController.CheckOrdersForComplete();
    }
    
    public void orderComplete(OrderUIController orderUIController)
    {
        OrderModel order = orderUIController.getModel();
        
        // If charging or paying income throws WarehouseStateControllerException, the error is
        // logged and no request is sent.
        try {
            userController.charge(order.Resource);
        	userController.income(order.Income);
        } catch(WarehouseStateControllerException e) {
            LogException(e);
            return;
        }
        
        new CompleteOrderRequest().run(order);
    }
    
    public void orderDisacard(OrderUIController orderUIController)
    {
        new DiscardOrderRequest().run(orderUIController.getModel());
    }
    
    public void orderCooldownSpeedup(OrderUIController orderUIController)
    {
        OrderModel order = orderUIController.getModel();
        
        // If the charge throws, the cooldown reset and the request are both skipped.
        try {
            userController.charge(order.SpeedupCost);
            order.forceCooldownReset();
            
            new OrderCooldownSpeedupRequest().run(order);
        } catch(UserControllerResourceException e) {
            LogException(e);
        }
    }
}
