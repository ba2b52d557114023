/*
 * Exposes a VK access token held in a Java object. Each property reads the Java field of the same
 * name on every access, so nothing is cached on the C# side.
 */
using UnityEngine;
namespace Cyrifen.Social.VK.Android {
	public class VKAccessTokenAndroid : VKAndroidJavaObjectAdapter, IVKAccessToken {
		/// <summary>
		/// Leaves adaptee null for VKSdkCallbackAndroid, whose new() constraint builds the adapter
		/// first and assigns the Java object afterwards.
		/// </summary>
		public VKAccessTokenAndroid() {
			
		}
		public VKAccessTokenAndroid(AndroidJavaObject adaptee) : base(adaptee) {
			
		}
		public string accessToken {
			get {
				return adaptee.Get<string>("accessToken");
			}
		}
		public int expiresIn {
			get {
				return adaptee.Get<int>("expiresIn");
			}
		}
		public string userId {
			get {
				return adaptee.Get<string>("userId");
			}
		}
		public string secret {
			get {
				return adaptee.Get<string>("secret");
			}
		}
		public bool httpsRequired {
			get {
				return adaptee.Get<bool>("httpsRequired");
			}
		}
		public long created {
			get {
				return adaptee.Get<long>("created");
			}
		}
		public string email {
			get {
				return adaptee.Get<string>("email");
			}
		}
	}
}
