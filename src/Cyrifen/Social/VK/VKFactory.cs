using UnityEngine;

namespace Cyrifen.Social.VK {
	public class VKFactory
	{
		private static IVKFactory _instance;

		/// <summary>
		/// The Android SDK is reached through Java on Android; on any other platform the editor
		/// factory is used, whose SDK does nothing.
		/// </summary>
		public static IVKFactory instance {
			get {
				if (_instance == null) {
					_instance = Application.platform == RuntimePlatform.Android
						? (IVKFactory)new Android.VKFactoryAndroid()
						: new VKFactoryEditor();
				}
				return _instance;
			}
		}
	}
}
