/*
 * Marker for resources that act as currency; it adds no members.
 */
namespace Models
{
  public interface ICurrency : IResource
  {
  }
}
