/*
 * Keeps a stardust animation object registered in the IoC container and hidden at start; display
 * shows it and schedules hide three seconds later.
 */
using UnityEngine;
using IoC;
using Utils;

namespace UIControllers {
    public class FallStardustsAnimationUIController : Controllers.DependentBehaviour {
        public FallStardustsAnimationUIController() {
        }

        protected override void Awake() {
            base.Awake();
            IoC.IoCContainer.RegisterInstance<FallStardustsAnimationUIController>(this, null);
            hide();
        }

        public void display() {
            gameObject.SetActive(true);
            // The method is named by a string, so renaming hide breaks this call.
            this.InvokeUnique("hide", 3f);
        }

        public void hide() {
            gameObject.SetActive(false);
        }
    }
}
