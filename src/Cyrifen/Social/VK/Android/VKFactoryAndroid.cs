/*
 * Builds the Android-backed SDK, API and parameter wrappers, passing parameter strings straight to
 * VKParametersAndroid.
 */
namespace Cyrifen.Social.VK.Android {
	public class VKFactoryAndroid : IVKFactory {
		
		public VKFactoryAndroid() {
		}

		public IVKSdk createSdk() {
			return new VKSdkAndroid();
		}

		public IVKApi createApi() {
			return new VKApiAndroid();
		}

		public IVKParameters createParamaters(params string[] args) {
			return new VKParametersAndroid(args);
		}
	}
}
