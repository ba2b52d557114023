namespace CyriFen.Common.Market
{
	/// <summary>
	/// The App Store knows the app by a numeric id.
	/// </summary>
	public class AppStoreMarket : IMarket
	{
		private string appId;

		public AppStoreMarket(string appId)
		{
			this.appId = appId;
		}

		public string getAppLink()
		{
			return "itms-apps://itunes.apple.com/app/id" + appId;
		}

		public string getAppId()
		{
			return appId;
		}
	}
}
