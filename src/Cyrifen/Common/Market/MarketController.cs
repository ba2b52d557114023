using UnityEngine;

namespace CyriFen.Common.Market
{
	/// <summary>
	/// Picks the store the app was installed from: the App Store on iOS, Google Play elsewhere.
	/// appStoreId is the App Store's numeric id of the app, set in the inspector.
	/// </summary>
	public class MarketController : MonoBehaviour
	{
		public string appStoreId;

		protected IMarket market { get; private set; }

		protected virtual void Awake()
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				market = new AppStoreMarket(appStoreId);
			}
			else
			{
				market = new GooglePlayMarket(Application.bundleIdentifier);
			}
		}

		public string getAppLink()
		{
			return market.getAppLink();
		}
	}
}
