/*
 * Dragging across seedbeds starts production of the assigned Plant on each seedbed hit, with a
 * cursor named by the plant's harvest kind. Plant must be set before the context is pushed,
 * because both Cursor and handleObject read it. Concrete subclasses supply the registration.
 */
using Models;
using UnityDI;
using UIControllers;

namespace Controllers
{
    public abstract class SeedbedPlantingGestureContext : SeedbedPanningGexturesContext
    {
        public PlantGeneralModel Plant { private get; set; }

        protected override void Awake()
        {
            base.Awake();
            registerInstance();
        }

        protected abstract void registerInstance();

        protected override int Layer
        {
            get { return 2048; }
        }

        protected override string Cursor
        {
            get { return Plant.Harvest.Kind; }
        }

        protected override void handleObject(SeedbedController objectController)
        {
            base.handleObject(objectController);
            objectController.startProduction(Plant);
        }
    }
}
