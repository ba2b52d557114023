// Stand-in for the Java class com.vk.sdk.api.VKResponse of the VK Android SDK: the answer as JSON text.
namespace com.vk.sdk.api
{
	public class VKResponse
	{
		public string responseString;
	}
}
