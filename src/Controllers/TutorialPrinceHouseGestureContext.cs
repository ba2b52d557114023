/*
 * Tutorial tap step for the prince house, using the same layer mask as the telescope step. It
 * keeps a lazy handle to the prince house controller and registers itself in the IoC container on
 * Awake.
 */
using IoC;
using Lazy;
using Models;
using UnityDI;

namespace Controllers
{
    public class TutorialPrinceHouseGestureContext : TutorialBaseGestureContext<PrinceHouseController>
    {
        private readonly LazyDependency<PrinceHouseController> _princeHouseController = new LazyDependency<PrinceHouseController>(true);

        public TutorialPrinceHouseGestureContext()
        {
        }

        protected PrinceHouseController princeHouseController
        {
            get { return _princeHouseController.Force; }
        }

        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance(this);
        }

        protected override int Layer
        {
            get { return 1024; }
        }
    }
}
