/*
 * Pre-drag tutorial step for planting the rose, driven by the rose planting UI controller; it
 * registers itself in the IoC container on Awake.
 */
using IoC;
using Lazy;
using UIControllers;
using UnityDI;

namespace Controllers
{
    public class TutorialRosePrePlantingGestureContext : TutorialPrePanningActionGestureContext<TutorialRosePlantingUIController>
    {
        public TutorialRosePrePlantingGestureContext()
        {
        }


        protected override void Awake()
        {
            base.Awake();
            IoCContainer.RegisterInstance(this);
        }
    }
}
