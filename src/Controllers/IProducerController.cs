/*
 * Producer object: starts, speeds up and collects production, starting optionally with a
 * not-enough-resources context; it narrows Model and NetworkHelper to producer types and keeps a
 * UI stack.
 */
using Models;
using UIControllers;

namespace Controllers
{
	public interface IProducerController : IPurchasableObjectController, IWithUIStack
	{
		new IProducerModel Model { get; }

		new IProducerNetworkHelper NetworkHelper { get; }

		ProducerEvent Event { get; set; }

		void startProduction(INotEnoughtResourcesContext notEnoughContext = null);

		void speedupProduction();

		void collectProduct();

		INotEnoughtResourcesContext getDefaultNotEnoughContext();
	}
}
