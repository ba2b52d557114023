// Stand-in for the Java class com.vk.sdk.VKSdk of the VK Android SDK: login signs in as SocialAccount (refused while its uid is null) and answers through the activity's result, as the VK login screen does.
using System;
using android.content;
using com.unity3d.player;
using UnityEngine;

namespace com.vk.sdk
{
	public class VKSdk
	{
		const int VK_SDK_REQUEST_CODE = 0xf228;
		const int RESULT_OK = -1;
		const int RESULT_CANCELED = 0;
		const string API_VERSION = "5.52";

		static int appId;
		static string apiVersion;
		static VKAccessToken accessToken;

		public static VKSdk customInitialize(UnityPlayerActivity activity, int appId, string apiVer)
		{
			VKSdk.appId = appId;
			apiVersion = apiVer;
			return new VKSdk();
		}

		public static bool isCustomInitialize()
		{
			return appId != 0;
		}

		public static void initialize(UnityPlayerActivity activity)
		{
			apiVersion = API_VERSION;
		}

		/// <summary>
		/// The login screen is never shown and the scope is ignored: the result reaches the
		/// activity's listeners inside this call, whereas the real SDK starts its login activity
		/// and answers later through onActivityResult.
		/// </summary>
		public static void login(UnityPlayerActivity activity, string[] scope)
		{
			Intent data = new Intent();
			string uid = SocialAccount.uid;
			if (uid != null)
			{
				data.extras["token"] = new VKAccessToken {
					accessToken = SocialAccount.token,
					userId = uid,
					expiresIn = 0,
					created = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
				};
			}
			activity.deliverActivityResult(VK_SDK_REQUEST_CODE, uid != null ? RESULT_OK : RESULT_CANCELED, data);
		}

		public static bool onActivityResult(int requestCode, int resultCode, Intent data, AndroidJavaProxy callback)
		{
			if (requestCode != VK_SDK_REQUEST_CODE)
				return false;
			object token;
			if (resultCode == RESULT_OK && data != null && data.extras.TryGetValue("token", out token))
			{
				accessToken = (VKAccessToken)token;
				callback.Invoke("onResult", new object[] { accessToken });
			}
			else
				callback.Invoke("onError", new object[] { new VKError { errorCode = VKError.VK_CANCELED, errorMessage = "User canceled request" } });
			return true;
		}

		public static VKAccessToken getAccessToken()
		{
			return accessToken;
		}

		public static bool wakeUpSession(UnityPlayerActivity activity)
		{
			return accessToken != null;
		}

		public static void logout()
		{
			accessToken = null;
		}

		public static bool isLoggedIn()
		{
			return accessToken != null;
		}

		public static string getApiVersion()
		{
			return apiVersion;
		}
	}
}
