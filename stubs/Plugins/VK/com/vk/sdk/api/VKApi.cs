// Stand-in for the Java class com.vk.sdk.api.VKApi of the VK Android SDK: the method groups.
namespace com.vk.sdk.api
{
	public class VKApi
	{
		public static VKApiFriends friends()
		{
			return new VKApiFriends();
		}

		public static VKApiUsers users()
		{
			return new VKApiUsers();
		}
	}
}
