/*
 * Base for friend-visit drag UIs. It resolves the gestures context manager and the TContext
 * context lazily. When the item is dragged, the current gestures context is replaced with
 * TContext.
 */
using IoC;
using Lazy;
using Controllers;
using UIControllers;

public abstract class FriendPanningActionUI<TController, TContext> : DraggableItemsUIController<TController> where TController : class, IAbstractObjectController where TContext : GesturesContext {

	private LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>();
	protected GesturesContextManager gesturesContextManager {get{return _gesturesContextManager.Force;}}

	private LazyDependency<TContext> _context = new LazyDependency<TContext>();
	protected TContext context {get{return _context.Force;}}

	protected override float MinSize {
		get { return 250f; }
	}

	public void dragged() {
		gesturesContextManager.replaceContext(context);
	}
}
