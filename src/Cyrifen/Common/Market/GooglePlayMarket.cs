namespace CyriFen.Common.Market
{
	/// <summary>
	/// Google Play knows the app by its package name.
	/// </summary>
	public class GooglePlayMarket : IMarket
	{
		private string packageName;

		public GooglePlayMarket(string packageName)
		{
			this.packageName = packageName;
		}

		public string getAppLink()
		{
			return "market://details?id=" + packageName;
		}

		public string getAppId()
		{
			return packageName;
		}
	}
}
