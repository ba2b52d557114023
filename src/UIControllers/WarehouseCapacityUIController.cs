/*
 * A pop-up warehouse capacity indicator that shows load over total capacity, with a progress bar
 * for the free share. While enabled it listens for warehouse resource changes and unloads,
 * refreshes the figures and decides whether it is visible. When the warehouse is nearly full, the
 * indicator is forced visible and delayed hides are skipped; when it stops being nearly full, the
 * indicator hides. Display, hide and their delayed variants drive Animator triggers. Each of them
 * cancels this object's pending coroutines, so only the latest show or hide request runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Models;
using Controllers;
using UIComponents;
using Lazy;
using Events;

namespace UIControllers {
    
    public class WarehouseCapacityUIController : ResourceHeapIncomeDestinationUIController {
        /// <summary>
        /// Parameter names are hashed once, so each animator call avoids a string lookup.
        /// </summary>
        private static readonly int DisplayParam = Animator.StringToHash("Display");
        private static readonly int HideParam = Animator.StringToHash("Hide");
        private static readonly int OverflowedParam = Animator.StringToHash("Overflowed");

        private Animator animator;
        /// <summary>
        /// The number of seconds an overflowed display stays up before it hides itself.
        /// </summary>
        public float AutohideTimeout = 3.0f;

        public StandardProgressbar CapacityProgressbar;
        public Text CapacityLabel;
        [UnityDI.Dependency]
        public WarehouseUIController WarehouseUIController { private get; set; }

        /// <summary>
        /// Resolved on its first Force; refreshCapacity and the nearly-full check both go through
        /// it.
        /// </summary>
        private LazyDependency<WarehouseStateController> WarehouseStateController;
        
        protected override void Awake() {
		    base.Awake();
            animator = GetComponent<Animator>();
		    IoC.IoCContainer.RegisterInstance(this);
            WarehouseStateController = new LazyDependency<WarehouseStateController>();
	    }

        /// <summary>
        /// The handlers are subscribed only while enabled, and OnDisable removes them, so a
        /// disabled indicator receives no updates.
        /// </summary>
        void OnEnable() {
            GameEvents.Resource[ResourceEventType.Changed] += resourceChanged;
            GameEvents.Warehouse[WarehouseEventType.Unload] += onWarehouseUnload;
        }

        void OnDisable() {
            GameEvents.Resource[ResourceEventType.Changed] -= resourceChanged;
            GameEvents.Warehouse[WarehouseEventType.Unload] -= onWarehouseUnload;
        }
        
        private void refreshCapacity() {
            var model = WarehouseStateController.Force.Model;
            CapacityLabel.text = string.Format("{0}/{1}", model.Load, model.TotalCapacity);
            // Shows the free share: a Load of 30 out of a TotalCapacity of 100 gives 70/100 = 0.7.
            // The cast makes the division floating-point.
            CapacityProgressbar.Percentage = (double)(model.TotalCapacity - model.Load) / model.TotalCapacity;
        }

        private void resourceChanged(IResource resource) {
            if (resource is IWarehouseResource) {
                refreshCapacity();
                refreshForceVisible();
            }
        }

        private void onWarehouseUnload() {
            refreshCapacity();
            refreshForceVisible();
        }

        /// <summary>
        /// Copies the nearly-full flag into disableDelayedHide. Nearly full forces a display, and
        /// the flag keeps that display from auto-hiding. A change from nearly full to not nearly
        /// full hides the indicator, while staying below that level leaves visibility alone.
        /// </summary>
        public void refreshForceVisible() {
            var old = this.disableDelayedHide;
            var disableDelayedHide = WarehouseStateController.Force.nearlyFull;
            this.disableDelayedHide = disableDelayedHide;
            if (disableDelayedHide) {
                display(null);
            }
            if (old && !this.disableDelayedHide) {
                hide();
            }
        }
        private IEnumerator autohide(float timeout) {
            // The flag is checked only once, before the wait.
            if (disableDelayedHide) {
                yield break;
            }
            yield return new WaitForSeconds(timeout);
            this.hide();
        }

        public override void display(IResource resource) {
            // Overflowed is set on every call, so the animator follows it even while the indicator
            // is already shown.
            var overflowed = WarehouseStateController.Force.Model.Overflowed;
            animator.SetBool(OverflowedParam, overflowed);
            // The Display trigger fires only on a change from hidden to shown, and it first
            // cancels any pending delayed hide or display.
            if (!displayed) {
                StopAllCoroutines();
                animator.SetTrigger(DisplayParam);
                displayed = true;
            }
            refreshCapacity();
            // An overflowed display restarts the autohide timer on each call. The indicator
            // therefore hides AutohideTimeout seconds after the last call, unless the warehouse is
            // nearly full.
            if (overflowed) {
                StopAllCoroutines();
                StartCoroutine(autohide(AutohideTimeout));
            }
        }

        public override void hide() {
            // Hide fires only when the indicator is shown, and it stops pending coroutines so a
            // delayed display cannot show it again afterwards.
            if (displayed) {
                StopAllCoroutines();
                animator.SetTrigger(HideParam);
                displayed = false;
            }
        }

        private IEnumerator delayedDisplayCoroutine(IResource resource, float seconds) {
            yield return new WaitForSeconds(seconds);
            display(resource);
        }

        private IEnumerator delayedHideCoroutine(float seconds) {
            if (disableDelayedHide) {
                yield break;
            }
            yield return new WaitForSeconds(seconds);
            hide();
        }

        /// <summary>
        /// All coroutines are stopped first, so a newer delayed call replaces an older one and also
        /// cancels any running autohide.
        /// </summary>
        public override void delayedDisplay(IResource resource, float seconds) {
            StopAllCoroutines();
            StartCoroutine(delayedDisplayCoroutine(resource, seconds));
        }

        public override void delayedHide(float seconds) {
            StopAllCoroutines();
            StartCoroutine(delayedHideCoroutine(seconds));
        }

        /// <summary>
        /// Opens the warehouse dialog through the injected WarehouseUIController.
        /// </summary>
        public void tapped() {
            WarehouseUIController.display();
        }

        /// <summary>
        /// disableDelayedHide mirrors the last nearly-full reading, and displayed tracks which
        /// trigger was set last.
        /// </summary>
        bool disableDelayedHide;
        bool displayed;
    }
}
