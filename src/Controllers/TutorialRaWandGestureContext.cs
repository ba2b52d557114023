/*
 * Fake rare tutorial tap step for the ra wand controller, which is set bouncing when the step is
 * pushed; it registers itself in the IoC container on Awake.
 */
using IoC;
using Models;
using UIControllers;
using UnityDI;

namespace Controllers
{
    public class TutorialRaWandGestureContext : TutorialFakeRareGestureContext<RaWandController>
    {
        public TutorialRaWandGestureContext() : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance(this);
        }

        protected override int Layer
        {
            get { return 65536; }
        }
    }
}
