/*
 * Wraps the Java users API. get forwards a VKParametersAndroid's Java object and wraps the
 * returned request; other parameter types make it throw.
 */
namespace Cyrifen.Social.VK.Android {
	public class VKUsersAndroid : VKAndroidJavaObjectAdapter, IVKUsers {

		public VKUsersAndroid(UnityEngine.AndroidJavaObject adaptee) : base(adaptee) {

		}

		public IVKRequest get(IVKParameters parameters) {
			return new VKRequestAndroid(adaptee.Call<UnityEngine.AndroidJavaObject>("get", (parameters as VKParametersAndroid).adaptee));
		}

	}
}
