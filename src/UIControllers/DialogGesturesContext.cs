/*
 * Gestures context for dialogs that registers itself in the IoC container during Awake so other
 * code can resolve it.
 */
namespace UIControllers
{
    using IoC;

    using Controllers;

    using UnityEngine;


    public class DialogGesturesContext: GesturesContext
    {
        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance<DialogGesturesContext>(this);
        }
    }
}
