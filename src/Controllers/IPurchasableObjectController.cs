/*
 * Object that can be bought, with a purchasable model, network helper and sale callbacks.
 */
using Models;

namespace Controllers
{
	public interface IPurchasableObjectController : IAbstractObjectController
	{
		new IPurchasableObjectModel Model { get; }

		IPurchasableObjectNetworkHelper NetworkHelper { get; }

		void preSale();

		void sold();
	}
}
