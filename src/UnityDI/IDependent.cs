/*
 * Hook named OnInjected for objects that receive injected dependencies.
 */
namespace UnityDI
{
  public interface IDependent
  {
    void OnInjected ();
  }
}
