/*
 * Strategy for taking income from a resource heap, which can optionally be forced.
 */
using UIControllers;

namespace UIControllers
{
  public interface IResourceHeapIncomeBehaviour
  {
    void income (ResourceHeapUIController resourceHeapUIController, bool force = false);
  }
}
