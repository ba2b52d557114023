/*
 * Internal untyped provider that returns an object from a container.
 */
using System.ComponentModel;


namespace UnityDI
{
  internal interface IProviderWrapper
  {
    /// <summary>
    /// Returns the object untyped, so a caller must cast it to the type it expects.
    /// </summary>
    object GetObject (Container container);
  }

}
