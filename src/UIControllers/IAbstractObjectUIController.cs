/*
 * UI attached to an object, which is shown with an IWithUIStack controller, hidden and optionally
 * destroyed, and can be cloned.
 */
using Controllers;
using UnityEngine;

namespace UIControllers
{
  public interface IAbstractObjectUIController
  {
    void show (IWithUIStack objectController);
    void hide ();
    void hide (bool destroy);

    Transform transform { get; }

    IAbstractObjectUIController Clone { get; }
  }
}
