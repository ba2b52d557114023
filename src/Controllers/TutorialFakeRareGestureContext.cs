/*
 * Tutorial tap step for fake rare objects; when pushed, it sets Bounce on the TController resolved
 * from the IoC container.
 */
using IoC;
using Models;
using UIControllers;

namespace Controllers
{
    public abstract class TutorialFakeRareGestureContext<TController> : TutorialBaseGestureContext<TController>
        where TController : FakeRareController
    {
        protected TutorialFakeRareGestureContext()
        {
        }

        public override void OnPushed()
        {
            base.OnPushed();

            var controller = Controller;
            controller.Bounce = true;
        }

        /// <summary>
        /// Resolved again from the container on each read.
        /// </summary>
        protected TController Controller
        {
            get { return IoCContainer.Resolve<TController>(); }
        }
    }
}
