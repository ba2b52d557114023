/*
 * Typed provider that returns a class instance from a container.
 */
namespace UnityDI.Providers
{
  public interface IObjectProvider<T> where T : class
  {
    T GetObject (Container container);
  }

}
