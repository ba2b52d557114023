using Controllers;
using IoC;
using Lazy;
using Models;

namespace UIControllers
{
	/// <summary>
	/// A plant of the planting panel: dragged out, it is planted in every seedbed the finger passes.
	/// </summary>
	public class SeedbedPlantUIController : DraggableItemUIController
	{
		private LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>();
		protected GesturesContextManager gesturesContextManager { get { return _gesturesContextManager.Force; } }

		public PlantGeneralModel Plant { get; set; }

		/// <summary>
		/// The planting context is resolved on each drag, since the tutorial registers its own one in its place.
		/// </summary>
		public override void dragged()
		{
			var plantingGestureContext = IoCContainer.Resolve<SeedbedPlantingGestureContext>();
			plantingGestureContext.Plant = Plant;
			gesturesContextManager.replaceContext(plantingGestureContext);
		}

		public override void tapped()
		{
			Hint.display();
		}
	}
}
