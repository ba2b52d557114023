/*
 * Implements Java VKCallback as an AndroidJavaProxy. onResult builds a TResult with its
 * parameterless constructor, assigns the Java object to adaptee and passes it on. onError wraps
 * the error in VKErrorAndroid.
 */
using System;
using UnityEngine;
using Utils;

namespace Cyrifen.Social.VK.Android {
	internal class VKSdkCallbackAndroid<TResult> : AndroidJavaProxy where TResult : VKAndroidJavaObjectAdapter, new() {
		private Action<TResult> onResultAction;
		private Action<IVKError> onErrorAction;

		public VKSdkCallbackAndroid(Action<TResult> onResultAction, Action<IVKError> onErrorAction) : base("com.vk.sdk.VKCallback") {
			this.onResultAction = onResultAction;
			this.onErrorAction = onErrorAction;
		}

		void onResult(AndroidJavaObject res) {
			var androidAdapter = new TResult();
			androidAdapter.adaptee = res;
			onResultAction(androidAdapter);
		}

		void onError(AndroidJavaObject error) {
			onErrorAction(new VKErrorAndroid(error));
		}
	}
}
