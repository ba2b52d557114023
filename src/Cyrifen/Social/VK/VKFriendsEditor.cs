/*
 * IVKFriends whose methods return null instead of a request, so nothing can be executed through
 * it.
 */
namespace Cyrifen.Social.VK {
    public class VKFriendsEditor : IVKFriends {

        public VKFriendsEditor() {
        }

        public IVKRequest getAppUsers(IVKParameters parameters) {
            return null;
        }

        public IVKRequest get(IVKParameters args) {
            return null;
        }
    }
}
