/*
 * Bubble icon controllers expose a baseHide call.
 */
using Controllers;

namespace UIControllers
{
  public interface IBubbleIconUIController
  {
    void baseHide ();
  }
}
