// Stand-in for the users method group of the VK Android SDK.
namespace com.vk.sdk.api
{
	public class VKApiUsers
	{
		public VKRequest get(VKParameters parameters)
		{
			return new VKRequest("users.get", parameters);
		}
	}
}
