/*
 * Static facade over a lazily created IVKSdk from VKFactory. The static events forward
 * subscriptions to that instance, so subscribing also creates the SDK; for VKSdkAndroid, creation
 * registers the activity lifecycle listener.
 */
namespace Cyrifen.Social.VK {
public class VKSdk
{
        private static IVKSdk _instance;

        public VKSdk() {
        }
        
        public static event VKSdkLoginSuccess LoginSuccess {
            add {
                instance.LoginSuccess += value;
            }
            remove {
                instance.LoginSuccess -= value;
            }
        }

        public static event VKSdkError Error {
            add {
                instance.Error += value;
            }
            remove {
                instance.Error -= value;
            }
        }
	public static IVKSdk instance {
            get {
                if (_instance == null) {
                    _instance = VKFactory.instance.createSdk();
                }
                return _instance;
            }
        }
}
}
