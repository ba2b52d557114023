using Controllers;
using Lazy;
using Models;
using Utils;

namespace UIControllers
{
	/// <summary>
	/// Panel over an empty seedbed: one item for each plant, dragged out to plant it.
	/// </summary>
	public class SeedbedPlantsUIController : DraggableItemsUIController<SeedbedController>
	{
		private LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>();
		protected ModelsDirectory modelsDirectory { get { return _modelsDirectory.Force; } }

		public SeedbedPlantUIController PlantPrototype;

		/// <summary>
		/// The items are made before the base show, so that they are inflated one by one.
		/// </summary>
		public override void show(IWithUIStack objectController)
		{
			Items.removeAllChilds();
			foreach (var plant in modelsDirectory.Plants) {
				var item = Instantiate(PlantPrototype);
				item.transform.SetParent(Items, false);
				item.Plant = plant;
			}
			base.show(objectController);
		}
	}
}
