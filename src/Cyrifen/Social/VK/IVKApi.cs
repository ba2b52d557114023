/*
 * Entry point that hands out the friends and users request builders.
 */
namespace Cyrifen.Social.VK
{
  public interface IVKApi
  {
    IVKFriends friends ();
    IVKUsers users ();
  }
}
