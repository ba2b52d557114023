// Stand-in for the Java class com.vk.sdk.api.VKError of the VK Android SDK.
namespace com.vk.sdk
{
	public class VKError
	{
		public const int VK_CANCELED = -102;
		public const int AUTHORIZATION_FAILED = 5;

		public int errorCode;
		public string errorMessage;
		public string errorReason;
	}
}
