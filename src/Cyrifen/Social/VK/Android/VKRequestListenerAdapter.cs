/*
 * Implements the Java request listener interface as an AndroidJavaProxy. Java invokes these
 * methods by name, and each one wraps its Java arguments in the matching adapter before calling
 * the C# listener.
 */
using UnityEngine;
using Utils;

namespace Cyrifen.Social.VK.Android {
	internal class VKRequestListenerAdapter : AndroidJavaProxy {
		private IVKRequestListener adaptee;
		
		public VKRequestListenerAdapter(IVKRequestListener adaptee) : base("com.vk.sdk.api.VKRequest$IVKRequestListener") {
			this.adaptee = adaptee;
		}

		private void onComplete(AndroidJavaObject response) {
			adaptee.onComplete(new VKResponseAndroid(response));
		}

		private void attemptFailed(AndroidJavaObject request, int attemptNumber, int totalAttempts) {
			adaptee.attemptFailed(new VKRequestAndroid(request), attemptNumber, totalAttempts);
		}

		private void onError(AndroidJavaObject error) {
			adaptee.onError(new VKErrorAndroid(error));
		}

		private void onProgress(AndroidJavaObject progressType, long bytesLoaded, long bytesTotal) {
			// Converts the Java enum by its ordinal, so VKProgressType must list its values in the
			// Java order.
			adaptee.onProgress((VKProgressType) progressType.Call<int>("ordinal"), bytesLoaded, bytesTotal);
		}
	}
}
