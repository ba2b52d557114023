/*
 * Sell panel for a decor object. show labels it with the object's kind, and sell opens the
 * registered sell dialog for that object.
 */
using Controllers;
using IoC;
using UIComponents;

namespace UIControllers
{
	/// <summary>
	/// Decor sell UI view controller.
	/// </summary>
	public class DecorSellUIController : EmbracingUIController<IAbstractObjectController>
	{
		public LocalizableText KindLabel;

		public override void show(IWithUIStack objectController)
		{
			base.show(objectController);
			KindLabel.text = ObjectController.Model.Kind;
		}

		public void sell()
		{
			// The as cast yields null for a controller that is not sellable.
			IoCContainer.Resolve<SellObjectUIController>().display(ObjectController as ISellableObjectController);
		}
	}
}
