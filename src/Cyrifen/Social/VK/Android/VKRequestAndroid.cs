/*
 * Wraps a Java VKRequest. executeWithListener hands Java a proxy that forwards its callbacks to
 * the given C# listener.
 */
using UnityEngine;

namespace Cyrifen.Social.VK.Android {
	public class VKRequestAndroid : VKAndroidJavaObjectAdapter, IVKRequest {

		public VKRequestAndroid(AndroidJavaObject wrapped) : base(wrapped) {

		}
		public void executeWithListener(IVKRequestListener listener) {
			adaptee.Call("executeWithListener", new VKRequestListenerAdapter(listener));
		}
	}
}
