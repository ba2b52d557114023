namespace Controllers
{
	public interface IProducerNetworkHelper : IPurchasableObjectNetworkHelper
	{
	}
}
