/*
 * Tutorial drag step in which the ra_rose cursor plants a rose: the first rose controller the pan
 * hits ends the step and is reported to the tutorial controller.
 */
using IoC;
using Models;
using UnityDI;

namespace Controllers
{
    public class TutorialRosePlantingGestureContext : PanningGesturesContext<RoseController>
    {
        public TutorialRosePlantingGestureContext()
        {
        }

        [Dependency]
        public TutorialController TutorialController { private get; set; }

        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance(this);
        }

        protected override void handleObject(RoseController objectController)
        {
            base.handleObject(objectController);
            // popContext is called before rosePlanted is reported.
            gesturesContextManager.popContext();
            TutorialController.rosePlanted();
        }

        protected override int Layer
        {
            get { return 32768; }
        }

        protected override string Cursor
        {
            get { return "ra_rose"; }
        }

        public override void OnPopped(GesturesContext popByContext)
        {
            // Reports roseNotPlanted on every call, whatever caused the pop.
            base.OnPopped(popByContext);
            TutorialController.roseNotPlanted();
        }
    }
}
