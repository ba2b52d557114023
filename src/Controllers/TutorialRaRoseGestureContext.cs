/*
 * Fake rare tutorial tap step for the ra rose controller, which is set bouncing when the step is
 * pushed; it registers itself in the IoC container on Awake.
 */
using IoC;
using Models;
using UIControllers;
using UnityDI;

namespace Controllers
{
    public class TutorialRaRoseGestureContext : TutorialFakeRareGestureContext<RaRoseController>
    {
        public TutorialRaRoseGestureContext()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance(this);
        }

        protected override int Layer
        {
            get { return 16384; }
        }
    }
}
