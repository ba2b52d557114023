/*
 * Wraps the Java friends API. Each call forwards the parameters' Java object and wraps the
 * returned request.
 */
namespace Cyrifen.Social.VK.Android {
	public class VKFriendsAndroid : VKAndroidJavaObjectAdapter, IVKFriends {

		public VKFriendsAndroid(UnityEngine.AndroidJavaObject adaptee) : base(adaptee) {

		}

		public IVKRequest getAppUsers(IVKParameters parameters) {
			// parameters must be a VKParametersAndroid. Any other type makes the as-cast null, and
			// reading adaptee then throws.
			return new VKRequestAndroid(adaptee.Call<UnityEngine.AndroidJavaObject>("getAppUsers", (parameters as VKParametersAndroid).adaptee));
		}

		public IVKRequest get(IVKParameters parameters) {
			return new VKRequestAndroid(adaptee.Call<UnityEngine.AndroidJavaObject>("get", (parameters as VKParametersAndroid).adaptee));
		}

	}
}
