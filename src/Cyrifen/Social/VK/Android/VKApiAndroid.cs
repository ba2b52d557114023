/*
 * Bridges IVKApi to the Java VKApi class. friends() and users() call its static factory methods
 * and wrap each returned Java object in a new adapter per call.
 */
using UnityEngine;

namespace Cyrifen.Social.VK.Android {
	public class VKApiAndroid : IVKApi {
		private AndroidJavaClass clazz;

		public VKApiAndroid() {
			clazz = new AndroidJavaClass("com.vk.sdk.api.VKApi");
		}

		public VKApiAndroid(AndroidJavaClass clazz) {
			this.clazz = clazz;
		}

		public IVKFriends friends() {
			return new VKFriendsAndroid(clazz.CallStatic<AndroidJavaObject>("friends"));
		}
		public IVKUsers users() {
			return new VKUsersAndroid(clazz.CallStatic<AndroidJavaObject>("users"));
		}
	}
}
