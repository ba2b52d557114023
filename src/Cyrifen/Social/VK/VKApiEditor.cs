/*
 * IVKApi that returns null for friends and users, so callers must null-check before making
 * requests.
 */
namespace Cyrifen.Social.VK {

    public class VKApiEditor : IVKApi {

        public VKApiEditor() {
            
        }

        public IVKFriends friends() {
            return null;
        }

        public IVKUsers users() {
            return null;
        }
    }
}
