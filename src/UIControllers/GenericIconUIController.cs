/*
 * Icon base that exposes the base controller cast to TController. ObjectController is null when
 * the controller is of another type.
 */
namespace UIControllers
{
    using Controllers;

    using UnityDI;
    using UnityEngine;


    public abstract class GenericIconUIController<TController>: IconUIController
        where TController: class, IAbstractObjectController
    {
        protected TController ObjectController
        {
            get
            {
                return controller as TController;
            }
        }
    }
}
