using System.Collections.Generic;
using IoC;

namespace Controllers
{
	/// <summary>
	/// Sends level and purchase events to AppsFlyer under the dev key and app id set in the
	/// inspector.
	/// </summary>
	public class AppsFlyerController : LoggableBehaviour
	{
		public string devKey;
		public string appId;

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);

			AppsFlyer.setAppsFlyerKey(devKey);
			AppsFlyer.setAppID(appId);
		}

		public void trackLevel(int level)
		{
			AppsFlyer.trackRichEvent("af_level_achieved", new Dictionary<string, string> {
				{ "af_level", level.ToString() }
			});
			Log("trackLevel, level:" + level);
		}

		/// <summary>
		/// The amount is passed on as the store printed it.
		/// </summary>
		public void trackPurchase(string productId, string currency, string amount)
		{
			AppsFlyer.trackRichEvent("af_purchase", new Dictionary<string, string> {
				{ "af_content_id", productId },
				{ "af_currency", currency },
				{ "af_revenue", amount }
			});
			Log("trackPurchase, productId:" + productId + " amount:" + amount + " " + currency);
		}
	}
}
