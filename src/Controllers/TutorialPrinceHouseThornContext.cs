/*
 * Tutorial tap step for prince house thorns, using the same layer mask as the thorn chopping step
 * and registering itself in the IoC container on Awake.
 */
using IoC;
using Models;
using UnityDI;

namespace Controllers
{
    public class TutorialPrinceHouseThornContext : TutorialBaseGestureContext<PrinceHouseThornController>
    {
        public TutorialPrinceHouseThornContext()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance(this);
        }

        protected override int Layer
        {
            get { return 131072; }
        }
    }
}
