/*
 * Exposes a request's response as its raw string.
 */
namespace Cyrifen.Social.VK
{
  public interface IVKResponse
  {
    string responseString { get; }
  }
}
