/*
 * Sickle drag step: sweeping across seedbeds collects the product of each ripe one the cursor
 * passes. The context registers itself in the IoC container on Awake.
 */
using IoC;
using Models;
using UnityDI;

namespace Controllers
{
    public class SeedbedSickleGesturesContext : SeedbedPanningGexturesContext
    {
        public SeedbedSickleGesturesContext()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance(this);
        }

        protected override int Layer
        {
            get { return 2048; }
        }

        protected override string Cursor
        {
            get { return "seedbed.sickle"; }
        }

        protected override void handleObject(SeedbedController objectController)
        {
            base.handleObject(objectController);
            // Seedbeds in any other state are passed over untouched.
            if (objectController.Model.State == SeedbedState.Ripe)
            {
                objectController.collectProduct();
            }
        }
    }
}
