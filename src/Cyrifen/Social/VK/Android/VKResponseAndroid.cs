/*
 * Wraps a Java VK response, reading responseString from its Java field on each access.
 */
using UnityEngine;

namespace Cyrifen.Social.VK.Android {
	public class VKResponseAndroid : VKAndroidJavaObjectAdapter, IVKResponse {
		public VKResponseAndroid(AndroidJavaObject adaptee) : base(adaptee) {
			
		}

		public string responseString {
			get {
				return adaptee.Get<string>("responseString");
			}
		}
	}
}
