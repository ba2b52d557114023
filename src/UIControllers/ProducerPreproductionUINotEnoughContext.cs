/*
 * Wraps the producer's default not-enough-resources context, fetched from the controller on first
 * use, and forwards every call to it. After resources are bought for gold, it also pushes the
 * object focus gesture context and focuses that context on the producer.
 */
using Controllers;
using Lazy;
using Models;

namespace UIControllers
{
	public class ProducerPreproductionUINotEnoughContext : INotEnoughtResourcesContext
	{
		private INotEnoughtResourcesContext _wrapped;
		private IProducerController controller;

		public ProducerPreproductionUINotEnoughContext(IProducerController controller)
		{
			this.controller = controller;
		}

		public void resourcesForGoldBeforeDialogDisplayed()
		{
			wrapped.resourcesForGoldBeforeDialogDisplayed();
		}

		private LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>(false);
		protected GesturesContextManager gesturesContextManager
		{
			get
			{
				return _gesturesContextManager.Force;
			}
		}

		private LazyDependency<ObjectFocusGesturesContext> _objectFocusGesturesContext = new LazyDependency<ObjectFocusGesturesContext>(false);
		protected ObjectFocusGesturesContext objectFocusGesturesContext
		{
			get
			{
				return _objectFocusGesturesContext.Force;
			}
		}

		public void resourcesForGoldBought()
		{
			wrapped.resourcesForGoldBought();
			// The focus context is pushed before Focus is set, and both happen after the wrapped
			// context has handled the purchase.
			gesturesContextManager.pushContext(objectFocusGesturesContext);
			objectFocusGesturesContext.Focus = controller;
		}

		public void resourcesForGoldCanceled()
		{
			wrapped.resourcesForGoldCanceled();
		}

		public bool ShouldDisplayDialog
		{
			get
			{
				return wrapped.ShouldDisplayDialog;
			}
		}

		private INotEnoughtResourcesContext wrapped
		{
			get
			{
				// Fetched once and cached, so the controller is not asked again.
				if (_wrapped == null)
				{
					_wrapped = controller.getDefaultNotEnoughContext();
				}
				return _wrapped;
			}
		}
	}
}
