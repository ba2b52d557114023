/*
 * Builds a users request from parameters, to execute with a listener.
 */
namespace Cyrifen.Social.VK
{
  public interface IVKUsers
  {
    IVKRequest get (IVKParameters args);
  }
}
