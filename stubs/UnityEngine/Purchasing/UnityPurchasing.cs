// Stand-in for UnityEngine.Purchasing.UnityPurchasing: connects the game to the store stand-in.
namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener, builder);
			listener.OnInitialized(store, store);
		}
	}
}
