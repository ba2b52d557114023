/*
 * IVKSdk that does nothing. Every query reports false or null, and the LoginSuccess and Error
 * events are declared but never raised here, so a login never completes through it.
 */
using UnityEngine;

namespace Cyrifen.Social.VK {
    class VKSdkEditor : IVKSdk {
        public VKSdkEditor() {
        }

        public event VKSdkLoginSuccess LoginSuccess;
        public event VKSdkError Error;
        
        public void customInitialize(int appId, string apiVer) {
        }

        public bool isCustomInitialize() {
            return false;
        }

        public void initialize() {
        }

        public void login(params string[] scope) {
        }

        public IVKAccessToken getAccessToken() {
           // Always null, so callers must handle a missing token.
           return null;
        }

        public bool wakeUpSession() {
            return false;
        }

        public void logout() {
        }

        public bool isLoggedIn() {
            return false;
        }

        public string getApiVersion() {
            return null;
        }
    }
}
