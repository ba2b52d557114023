/*
 * Builds friends requests from parameters; each call returns an IVKRequest to execute with a
 * listener.
 */
namespace Cyrifen.Social.VK
{
  public interface IVKFriends
  {
    IVKRequest getAppUsers (IVKParameters args);
    IVKRequest get (IVKParameters args);
  }
}
