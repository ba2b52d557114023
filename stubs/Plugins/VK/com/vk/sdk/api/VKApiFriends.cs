// Stand-in for the friends method group of the VK Android SDK.
namespace com.vk.sdk.api
{
	public class VKApiFriends
	{
		public VKRequest get(VKParameters parameters)
		{
			return new VKRequest("friends.get", parameters);
		}

		public VKRequest getAppUsers(VKParameters parameters)
		{
			return new VKRequest("friends.getAppUsers", parameters);
		}
	}
}
