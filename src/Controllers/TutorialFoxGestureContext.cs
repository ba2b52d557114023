/*
 * Tutorial tap step for the fox den: after the default tap handling, it tells the tutorial
 * controller that the fox was tapped.
 */
using IoC;
using Models;
using UnityDI;

namespace Controllers
{
    public class TutorialFoxGestureContext : TutorialBaseGestureContext<FoxDenController>
    {
        public TutorialFoxGestureContext()
        {
        }

        /// <summary>
        /// Filled in by the dependency injector; handleController needs it.
        /// </summary>
        [Dependency]
        public TutorialController TutorialController { private get; set; }

        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance(this);
        }

        protected override void handleController(FoxDenController controller)
        {
            base.handleController(controller);
            TutorialController.foxTapped();
        }

        protected override int Layer
        {
            get { return 524288; }
        }
    }
}
