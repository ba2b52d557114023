// Stand-in for UnityEngine.Purchasing.StandardPurchasingModule: picks the platform's store; the store answers unpaid unless a test sets payForTests.
namespace UnityEngine.Purchasing
{
	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static bool payForTests;

		internal string storeName
		{
			get
			{
				if (Application.platform == RuntimePlatform.Android)
					return GooglePlay.Name;
				if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
					return AppleAppStore.Name;
				return null;
			}
		}

		StandardPurchasingModule()
		{
		}

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}
}
