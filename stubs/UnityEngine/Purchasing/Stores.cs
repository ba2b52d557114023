// Stand-in for the store names of UnityEngine.Purchasing (GooglePlay, AppleAppStore).
namespace UnityEngine.Purchasing
{
	public class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}
}
