/*
 * Drives a producing animal through the Hungry, Eating and Full states, keeping its model state,
 * Animator triggers and stacked UI panels consistent. Feeding starts production, sets Eating and
 * schedules a reminder notification; a producer event or a speedup moves it to Full; collecting
 * the product makes it Hungry again. The nested interactor decides what focus and taps do in each
 * state. The state machine behaviours below pick idle variants and, after a short random wait,
 * fire idle or call triggers through the parent controller.
 */
using System.Collections;
using Controllers;
using Models;
using UIControllers;
using UIControllers.FallingResourceHeap;
using UnityEngine;
using IoC;

namespace Controllers {
    public class AnimalController : ProducerController<
        AnimalModel, AnimalNetworkHelper, AnimalUIControllersBank
    > {
        /// <summary>
        /// Animator parameter names are hashed once and shared with the state machine behaviours
        /// below.
        /// </summary>
        public static int CallParam = Animator.StringToHash("Call");
        public static int IdleParam = Animator.StringToHash("Idle");
        public static int EatingParam = Animator.StringToHash("Eating");
        public static int IdleVariantParam = Animator.StringToHash("Idle Variant");
        public static int FullParam = Animator.StringToHash("Full");
        public static int HungryParam = Animator.StringToHash("Hungry");
        private Animator animator;

        protected override void Awake() {
            base.Awake();
            animator = GetComponentInChildren<Animator>();
        }
            
        protected override IObjectInteractor createDefaultInteractor() {
            return new AnimalInteractor(this);
        }
            
        protected override void Start() {
            base.Start();
            // Restores the view for a model loaded in any state. States without a case get no
            // trigger and no panel.
            switch (Model.State) {
                case AnimalState.Eating:
                    pushUI<AbstractObjectUIController>(UIControllersBank.Production);
                    animator.SetTrigger(EatingParam);
                    break;
                case AnimalState.Hungry:
                    animator.SetTrigger(HungryParam);
                    break;
                case AnimalState.Full:
                    animator.SetTrigger(FullParam);
                    pushUI<AbstractObjectUIController>(UIControllersBank.Product);
                    break;
            }
        }

        protected override void handleEvent(ProducerEvent ev) {
            base.handleEvent(ev);
            // Whatever base does with the event, the animal always ends up Full with the product
            // panel in place of its current UI.
            Model.State = AnimalState.Full;
            replaceUI(UIControllersBank.Product);
            animator.SetTrigger(FullParam);
        }
            
        protected override void startProductionUITask() {
            base.startProductionUITask();
            pushUI<AbstractObjectUIController>(UIControllersBank.Speedup);
        }
            
        public override void startProduction(UIControllers.INotEnoughtResourcesContext notEnoughContext = null) {
            base.startProduction(notEnoughContext);
            Model.State = AnimalState.Eating;
            animator.SetTrigger(EatingParam);
			// Random.Range over ints excludes the upper bound, so the key suffix is 1 or 2. The
			// delay is the producer's ProgressTime.
			localNofit(IoCContainer.Resolve<LocalizationController>()["feed_notification_" + Random.Range(1, 3)], Model.Producer.ProgressTime, 120);
        }
            
        public override void speedupProduction() {
            try {
                // The state is set before the base speedup runs. If any step throws, the catch
                // puts it back to Eating and the exception does not propagate.
                Model.State = AnimalState.Full;
                base.speedupProduction();
                animator.SetTrigger(FullParam);
				tryCancelLocalNotif ();
            } catch {
                Model.State = AnimalState.Eating;
            }
        }
            
        public override void collectProduct() {
            try {
                base.collectProduct();
                // Runs only when base.collectProduct returns normally. A
                // WarehouseStateControllerException leaves the state as it was and is only logged,
                // while other exceptions propagate.
                turnHungry();
            } catch (WarehouseStateControllerException e) {
                LogException(e);
            }
        }

        public void turnHungry() {
            Model.State = AnimalState.Hungry;
            animator.SetTrigger(HungryParam);
        }

        public override void sold() {
            base.sold();
            AnimationController.tapped();
        }

        public class AnimalInteractor: PurchasableObjectInteractor<AnimalController> {
            public AnimalInteractor(AnimalController controller) : base(controller) {

            }

            /// <summary>
            /// Does not call the base OnFocused. Hungry shows the feeding panel, Eating shows the
            /// speedup panel, and Full shows nothing.
            /// </summary>
            public override void OnFocused() {
                switch (controller.Model.State) {
                    case AnimalState.Hungry:
                        controller.pushUI<AbstractObjectUIController>(controller.UIControllersBank.Preproduction);
                        break;
                    case AnimalState.Eating:
                        controller.pushUI<AbstractObjectUIController>(controller.UIControllersBank.Speedup);
                        break;
                }
            }

            protected override void OnTappedControllerTask() {
                base.OnTappedControllerTask();
	            // Full collects the product. Any other state calls the prince over to this animal.
	            switch (controller.Model.State) {
	                case AnimalState.Full: {
	                    controller.collectProduct();
	                    break;
	                }
	                default: {
	                    controller.requestPrinceIfNeeded();
	                    break;
	                }
            	}
            }

            public override bool KeepInFocus { get {
                // Focus is kept in every state except Full, which keeps the prince re-requested in
                // OnPrinceArrived.
                return !(controller.Model.State == AnimalState.Full);
            } }

            public override bool Focusable { get {
                // Focusable only when there is no pending stardust and the animal is not Full.
                return !controller.Model.Stardust.HasValue && !(controller.Model.State == AnimalState.Full);
            } }
        }
    }

    /* State Machine Behaviours */
    public class AnimalIdleBehaviour : StateMachineBehaviour {
        public int VariantsNumber;

        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            // The remainder gives an index from 0 to VariantsNumber-1, so VariantsNumber has to be
            // positive.
            animator.SetInteger(AnimalController.IdleVariantParam, Random.Range(0, 1000) % VariantsNumber);
        }
    }
    /// <summary>
    /// Waits a random time in a stand state, then fires a trigger to leave it. The coroutine runs
    /// on the parent AnimalController, because a StateMachineBehaviour cannot start coroutines
    /// itself.
    /// </summary>
    public abstract class AnimalStandBehaviour : StateMachineBehaviour {
        protected Coroutine coroutine;

        private IEnumerator timeoutCoroutine(Animator animator) {
            // The int overload of Random.Range waits 5, 6 or 7 seconds.
            yield return new WaitForSeconds(Random.Range(5, 8));
            swithAnimation(animator);
            coroutine = null;
        }

        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            coroutine = animator.GetComponentInParent<AnimalController>().StartCoroutine(
                timeoutCoroutine(animator)
            );
        }

        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            // Stops a pending timeout, so a trigger from an earlier state is not fired after the
            // state has been left.
            if (coroutine != null)
                animator.GetComponentInParent<AnimalController>().StopCoroutine(coroutine);
        }
        protected abstract void swithAnimation(Animator animator);
    }
    public class AnimalEatingStandBehaviour : AnimalStandBehaviour {
        protected override void swithAnimation(Animator animator) {
            animator.SetTrigger(AnimalController.IdleParam);
        }
    }
    public class AnimalHungryStandBehaviour : AnimalStandBehaviour {
        protected override void swithAnimation(Animator animator) {
            // Roughly even odds between the idle and call triggers.
            animator.SetTrigger(Random.Range(0, 10000) % 2 == 0 ? AnimalController.IdleParam : AnimalController.CallParam);
        }
    }
    public class AnimalFullStandBehaviour : AnimalStandBehaviour {
        protected override void swithAnimation(Animator animator) {
            animator.SetTrigger(Random.Range(0, 10000) % 2 == 0 ? AnimalController.IdleParam : AnimalController.CallParam);
        }
    }
}
