// Stand-in for AssetBundles.Utility: the platform folder name of the bundles.
using UnityEngine;

namespace AssetBundles
{
	public class Utility
	{
		public static string GetPlatformName()
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android:
					return "Android";
				case RuntimePlatform.IPhonePlayer:
					return "iOS";
				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.WindowsEditor:
					return "Windows";
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.OSXEditor:
					return "OSX";
				// Unlisted platforms give Linux here; the sample returns null.
				default:
					return "Linux";
			}
		}
	}
}
