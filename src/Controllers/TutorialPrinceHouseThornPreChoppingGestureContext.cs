/*
 * Pre-drag tutorial step for chopping the prince house thorns, driven by the thorn chop UI
 * controller; it registers itself in the IoC container on Awake.
 */
using IoC;
using Lazy;
using UIControllers;
using UnityDI;

namespace Controllers
{
    public class TutorialPrinceHouseThornPreChoppingGestureContext : TutorialPrePanningActionGestureContext<TutorialPrinceHouseThornChopUIController>
    {
        public TutorialPrinceHouseThornPreChoppingGestureContext()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance(this);
        }
    }
}
