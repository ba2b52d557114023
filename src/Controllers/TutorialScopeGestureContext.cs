/*
 * Tutorial tap step for the telescope on its own layer mask; it registers itself in the IoC
 * container on Awake.
 */
using IoC;
using Models;
using UnityDI;

namespace Controllers
{
    public class TutorialScopeGestureContext : TutorialBaseGestureContext<TelescopeController>
    {
        public TutorialScopeGestureContext()
        {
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
