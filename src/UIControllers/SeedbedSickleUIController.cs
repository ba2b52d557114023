using Controllers;
using Lazy;

namespace UIControllers
{
	/// <summary>
	/// Panel over a ripe seedbed: the sickle, dragged out to harvest every ripe seedbed the finger passes.
	/// </summary>
	public class SeedbedSickleUIController : DraggableItemsUIController<SeedbedController>
	{
		private LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>();
		protected GesturesContextManager gesturesContextManager { get { return _gesturesContextManager.Force; } }

		private LazyDependency<SeedbedSickleGesturesContext> _seedbedSickleGesturesContext = new LazyDependency<SeedbedSickleGesturesContext>();
		protected SeedbedSickleGesturesContext seedbedSickleGesturesContext { get { return _seedbedSickleGesturesContext.Force; } }

		public void dragged()
		{
			gesturesContextManager.replaceContext(seedbedSickleGesturesContext);
		}
	}
}
