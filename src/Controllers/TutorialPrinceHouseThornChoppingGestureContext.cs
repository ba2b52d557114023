/*
 * Tutorial drag step in which the ra_wand cursor sweeps across prince house thorns, and each thorn
 * hit is chopped. Whenever the step is popped, after the base hides the cursor, it tells the
 * tutorial controller that the chopper was released. The base pops it when the pan ends.
 */
using IoC;
using Models;
using UnityDI;

namespace Controllers
{
    public class TutorialPrinceHouseThornChoppingGestureContext : PanningGesturesContext<PrinceHouseThornController>
    {
        public TutorialPrinceHouseThornChoppingGestureContext()
        {
        }

        [Dependency]
        public TutorialController TutorialController { private get; set; }

        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance(this);
        }

        protected override void handleObject(PrinceHouseThornController objectController)
        {
            base.handleObject(objectController);
            objectController.chop();
        }

        public override void OnPopped(GesturesContext popByContext)
        {
            base.OnPopped(popByContext);
            TutorialController.princeHouseThornChopperReleased();
        }

        protected override int Layer
        {
            get { return 131072; }
        }

        protected override string Cursor
        {
            get { return "ra_wand"; }
        }
    }
}
