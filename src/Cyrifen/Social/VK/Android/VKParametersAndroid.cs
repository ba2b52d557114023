/*
 * Creates Java VKParameters through the static from method, using one lazily created
 * AndroidJavaClass shared by all instances.
 */
using UnityEngine;

namespace Cyrifen.Social.VK.Android {
	public class VKParametersAndroid : VKAndroidJavaObjectAdapter, IVKParameters {
		private static AndroidJavaClass _clazz;
		private static AndroidJavaClass clazz {
			get {
				if (_clazz == null) {
					_clazz = new AndroidJavaClass("com.vk.sdk.api.VKParameters");
				}
				return _clazz;
			}
		}

		/// <summary>
		/// Wrapping args in object[] makes CallStatic pass the string array as a single Java
		/// argument rather than spreading its elements.
		/// </summary>
		public VKParametersAndroid(params string[] args) : base(clazz.CallStatic<AndroidJavaObject>("from", new object[] { args })) {
			
		}
	}
}
