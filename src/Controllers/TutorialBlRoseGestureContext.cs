/*
 * Tutorial tap step for rose controllers on its own layer mask; it registers itself in the IoC
 * container on Awake.
 */
using IoC;
using Models;
using UIControllers;
using UnityDI;

namespace Controllers
{
    public class TutorialBlRoseGestureContext : TutorialBaseGestureContext<RoseController>
    {
        public TutorialBlRoseGestureContext()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance(this);
        }

        protected override int Layer
        {
            get { return 32768; }
        }
    }
}
