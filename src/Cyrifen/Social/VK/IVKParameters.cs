/*
 * Marker interface with no members, in the Cyrifen.Social.VK namespace.
 */
namespace Cyrifen.Social.VK
{
  public interface IVKParameters
  {
  }
}
