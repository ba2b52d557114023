/*
 * Sellable object with its own model type, sell packet helper and after-sale callback.
 */
using Models;

namespace Controllers
{
	public interface ISellableObjectController : IAbstractObjectController
	{
		new ISellableObjectModel Model { get; }

		ISellableObjectNetworkHelper NetworkHelper { get; }

		void afterSale();
	}
}
