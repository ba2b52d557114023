/*
 * SDK session contract: default or custom initialization with an app id and API version, scoped
 * login, session wake-up, logout and token access, with events that deliver a token or an error.
 */
namespace Cyrifen.Social.VK
{
  public delegate void VKSdkLoginSuccess (IVKAccessToken accessToken);
  public delegate void VKSdkError (IVKError error);

  public interface IVKSdk
  {
    event VKSdkLoginSuccess LoginSuccess;
    event VKSdkError Error;

    void customInitialize (int appId, string apiVer);
    bool isCustomInitialize ();
    void initialize ();
    void login (params string[] scope);
    IVKAccessToken getAccessToken ();
    bool wakeUpSession ();
    void logout ();
    bool isLoggedIn ();
    string getApiVersion ();
  }
}
