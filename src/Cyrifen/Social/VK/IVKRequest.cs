/*
 * A request runs when it is given a listener to report back to.
 */
namespace Cyrifen.Social.VK
{
  public interface IVKRequest
  {
    void executeWithListener(IVKRequestListener listener);
  }
}
