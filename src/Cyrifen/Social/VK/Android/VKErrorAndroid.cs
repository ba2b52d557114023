/*
 * Wraps a Java VK error object, reading errorCode, errorMessage and errorReason from its Java
 * fields on each access.
 */
using UnityEngine;

namespace Cyrifen.Social.VK.Android {
	public class VKErrorAndroid : VKAndroidJavaObjectAdapter, IVKError {

		public VKErrorAndroid(AndroidJavaObject adaptee) : base(adaptee) {
			
		}

		public int errorCode {
			get {
				return adaptee.Get<int>("errorCode");
			}
		}
		public string errorMessage {
			get {
				return adaptee.Get<string>("errorMessage");
			}
		}
		public string errorReason {
			get {
				return adaptee.Get<string>("errorReason");
			}
		}

	}
}
