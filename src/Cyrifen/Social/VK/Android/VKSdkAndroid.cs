/*
 * Bridges IVKSdk to the static Java VKSdk class, tied to the current Unity activity. The
 * constructor looks up that activity and registers this object as its lifecycle listener, so Java
 * calls onActivityResult here. That result is passed to VKSdk.onActivityResult with a callback
 * that raises LoginSuccess or Error. Other calls forward directly to static VKSdk methods, passing
 * the activity where they take one.
 */
using UnityEngine;
using Utils;

namespace Cyrifen.Social.VK.Android {
	public class VKSdkAndroid : AndroidJavaProxy, IVKSdk {
		private AndroidJavaClass clazz;
		private AndroidJavaObject activity;

		public event VKSdkLoginSuccess LoginSuccess;
		public event VKSdkError Error;

		public VKSdkAndroid() : base("ru.cyrifen.unity.IActivityLifecycleListener") {
			clazz = new AndroidJavaClass("com.vk.sdk.VKSdk");
			AndroidJavaClass currentPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = currentPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			// The activity class must provide addLifecycleListener. The events are raised only
			// from onActivityResult, which depends on this registration.
			activity.Call("addLifecycleListener", this);
		}

		//IActivityLifecycleListener methods
		void onCreate(AndroidJavaObject savedInstanceState) {
		}
		void onResume() {
		}
		void onActivityResult(int requestCode, int resultCode, AndroidJavaObject data) {
			// A new callback per result routes a token to fireLoginSuccessEvent and a failure to
			// fireErrorEvent. The returned bool is ignored.
			var callback = new VKSdkCallbackAndroid<VKAccessTokenAndroid>(fireLoginSuccessEvent, fireErrorEvent);
			clazz.CallStatic<bool>("onActivityResult", requestCode, resultCode, data, callback);
		}
		void onSaveInstanceState(AndroidJavaObject outState) {
		}
		void onPause() {
		}
		void onStop() {
		}
		void onDestroy() {
		}

		private void fireLoginSuccessEvent(VKAccessTokenAndroid accessToken) {
			// Raises only when handlers exist, so a result with no subscribers is dropped.
			if (LoginSuccess != null) {
				LoginSuccess(accessToken);
			}
		}

		private void fireErrorEvent(IVKError error) {
			if (Error != null) {
				Error(error);
			}
		}

		public void customInitialize(int appId, string apiVer) {
			clazz.CallStatic<AndroidJavaObject>("customInitialize", activity, appId, apiVer);
		}

		public bool isCustomInitialize() {
			return clazz.CallStatic<bool>("isCustomInitialize");
		}

		public void initialize() {
			clazz.CallStatic("initialize", activity);
		}

		public void login(params string[] scope) {
			// scope travels as one string array argument after the activity.
			clazz.CallStatic("login", activity, scope);
		}

		public IVKAccessToken getAccessToken() {
			// Any exception from the Java call is swallowed and reported as null.
			try {
			    return new VKAccessTokenAndroid(clazz.CallStatic<AndroidJavaObject>("getAccessToken"));
			    }
			catch  {
			    return null;
			    }
		}

		public bool wakeUpSession() {
			return clazz.CallStatic<bool>("wakeUpSession", activity);
		}

		public void logout() {
			clazz.CallStatic("logout");
		}

		public bool isLoggedIn() {
			return clazz.CallStatic<bool>("isLoggedIn");
		}

		public string getApiVersion() {
			return clazz.CallStatic<string>("getApiVersion");
		}
	}
}
