// Stand-in for the Java class com.vk.sdk.VKAccessToken of the VK Android SDK: a signed-in user's token.
namespace com.vk.sdk
{
	public class VKAccessToken
	{
		public string accessToken;
		public int expiresIn;
		public string userId;
		public string secret;
		public bool httpsRequired;
		public long created;
		public string email;
	}
}
