/*
 * A yes/no dialog for selling one object. display stores the object, opens the dialog and shows
 * the object's kind and the first entry of its sell price. sell closes the dialog and passes the
 * stored object to the world controller, so display must come first. The instance registers itself
 * in the IoC container on Awake.
 */
using Controllers;
using IoC;
using Lazy;
using UIComponents;

namespace UIControllers
{
	/// <summary>
	/// Asks whether to sell an object for its sell price; on yes the world sells it.
	/// </summary>
	public class SellObjectUIController : DialogUIController
	{
		private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
		protected WorldController worldController { get { return _worldController.Force; } }

		public LocalizableText KindLabel;
		public ResourceRendererUIController Price;

		private ISellableObjectController objectController;

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}

		public void display(ISellableObjectController objectController)
		{
			this.objectController = objectController;
			base.display();
			KindLabel.text = objectController.Model.Kind;
			Price.Resource = objectController.Model.SellPrice[0];
		}

		public void sell()
		{
			hide();
			worldController.sellObject(objectController);
		}
	}
}
