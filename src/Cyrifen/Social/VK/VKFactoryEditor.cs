/*
 * Supplies the editor implementations of the SDK, API and parameters. Parameter strings are
 * ignored.
 */
namespace Cyrifen.Social.VK {
	class VKFactoryEditor : IVKFactory {
		public VKFactoryEditor() {
		}

		public IVKSdk createSdk() {
			return new VKSdkEditor();
		}

		public IVKApi createApi() {
			return new VKApiEditor();
		}

		public IVKParameters createParamaters(params string[] source) {
			return new VKParametersEditor();
		}
	}
}
