/*
 * Handles chopping gestures on one garbage object. Each handled hit on initialGarbageController is
 * checked: if the object can be chopped and the warehouse can store its resource, it charges one
 * Stardust, chops the object, reserves the resource, shows the falling resource heap and sends a
 * GarbageChopRequest. When something other than a dialog pops this context, it waits one frame. If
 * the garbage is not destroyed and still has resource left, it pushes the object focus context
 * back onto that garbage before finishing its own pop.
 */
using UnityEngine;
using System;
using TouchScript.Gestures;
using Models;

namespace Controllers
{
	public class GarbageChoppingGesturesContext : PanningGesturesContext<GarbageController>
	{

		/// <summary>
		/// handleObject acts only on this object and ignores every other garbage controller;
		/// lateOnPopped reads its state after a pop.
		/// </summary>
		public GarbageController initialGarbageController;

		#region Dependencies
		private Lazy.LazyDependency <WarehouseStateController> _warehouseStateController = new Lazy.LazyDependency <WarehouseStateController> ();
		protected WarehouseStateController warehouseStateController { get { return _warehouseStateController.Force; } }

		private Lazy.LazyDependency <FlyingMessageController> _flyingMessageController = new Lazy.LazyDependency <FlyingMessageController> ();
		protected FlyingMessageController flyingMessageController { get { return _flyingMessageController.Force; } }

		private Lazy.LazyDependency <StorageController> _storageController = new Lazy.LazyDependency <StorageController> (true);
		protected StorageController storageController { get { return _storageController.Force; } }

		private Lazy.LazyDependency <UserController> _userController = new Lazy.LazyDependency <UserController> (true);
		protected UserController userController { get { return _userController.Force; } }

		private Lazy.LazyDependency <LocalNotificationsController> _localNotificationsController = new Lazy.LazyDependency <LocalNotificationsController> ();
		protected LocalNotificationsController localNotificationsController { get { return _localNotificationsController.Force; } }

		private Lazy.LazyDependency <UIControllers.FallingResourceHeap.FallingResourceHeapUIController> _fallingResourceHeapUIController =
			new Lazy.LazyDependency <UIControllers.FallingResourceHeap.FallingResourceHeapUIController> ();
		protected UIControllers.FallingResourceHeap.FallingResourceHeapUIController fallingResourceHeapUIController { get { return _fallingResourceHeapUIController.Force; } }

		private Lazy.LazyDependency <GesturesContextManager> _gesturesContextManager = new Lazy.LazyDependency <GesturesContextManager> ();
		protected GesturesContextManager gesturesContextManager { get { return _gesturesContextManager.Force; } }

		private Lazy.LazyDependency <ObjectFocusGesturesContext> _objectFocusGesturesContext = new Lazy.LazyDependency <ObjectFocusGesturesContext> ();
		protected ObjectFocusGesturesContext objectFocusGesturesContext { get { return _objectFocusGesturesContext.Force; } }
		#endregion

		protected override void Awake ()
		{
			base.Awake ();
			// Registered in the IoC container so code that resolves GarbageChoppingGesturesContext
			// from it gets this instance.
			IoC.IoCContainer.RegisterInstance <GarbageChoppingGesturesContext> (this);
		}

		protected override int Layer { get { return 512; } }

		protected override string Cursor { get { return "common.chopping.stick"; }}

		/// <summary>
		/// The base handler runs only for the initial garbage, and chopping goes on only if
		/// couldBeChopped holds. A full warehouse shows the overflow message and storage animation
		/// and charges nothing. Otherwise the charge comes first: if userController.charge throws
		/// UserControllerResourceException, the rest of the block is skipped, so the object is not
		/// chopped and no request is sent.
		/// </summary>
		protected override  void handleObject (GarbageController objectController)
		{
			if (objectController == initialGarbageController) {

				base.handleObject (objectController);

				if (objectController.couldBeChopped ()) {
					var resource = objectController.GeneralModel.Resource;
					if (!warehouseStateController.couldBeStored (resource)) {
						flyingMessageController.emit ("warehouse_owerflow", objectController);
						storageController.ShowOverAnimation ();
					} else {
						try {
							userController.charge (Stardust.create (1), objectController);

							objectController.chop ();
							// When this chop leaves no resource (RestResource is 0), the chopping
							// cursor is hidden.
							if (objectController.Model.RestResource == 0) {
								cursorUIController.hide ();
							}

							flyingMessageController.emitExpence (Stardust.create (1), objectController);
							// Space is reserved only after the couldBeStored check passed and the
							// charge succeeded, and before the heap effect and the server request.
							warehouseStateController.reserve (resource, false);
							fallingResourceHeapUIController.emit (objectController, resource);
			
							new GarbageChopRequest ().run (objectController);
						} catch (UserControllerResourceException exception) {
							LogException (exception);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returning false makes the manager pop this context rather than deepen it when another
		/// context is pushed over it.
		/// </summary>
		public override bool isStackableWithContext (GesturesContext deepenByContext)
		{
			return false;
		}

		/// <summary>
		/// Runs one frame after the pop. If the garbage survived with resource left, focus is
		/// restored by pushing objectFocusGesturesContext, setting its Focus and notifying the
		/// interactor. The base OnPopped, which deactivates and unsubscribes, runs last in every
		/// case.
		/// </summary>
		private System.Collections.IEnumerator lateOnPopped(GesturesContext popByContext) {
			yield return null;

			if (!initialGarbageController.IsDestroyed && initialGarbageController.Model.RestResource > 0) {
				gesturesContextManager.pushContext (objectFocusGesturesContext);
				objectFocusGesturesContext.Focus = initialGarbageController;
				initialGarbageController.Interactor.OnFocused ();
			}

			base.OnPopped (popByContext);
		}

		public override void OnPopped(GesturesContext popByContext) {
			// A dialog pops this context at once. Any other context goes through the coroutine,
			// and base.OnPopped is delayed into it because deactivating the GameObject first would
			// stop the coroutine.
			if (popByContext is UIControllers.DialogGesturesContext) {
				base.OnPopped(popByContext);
			} else {
				StartCoroutine(lateOnPopped(popByContext));
			}
		}
	}
}
