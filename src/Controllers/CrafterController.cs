/*
 * Runs a building that crafts a chosen recipe: the CraftGeneralModel is wrapped in a CraftModel as
 * the producer, and the model moves through Idle, Craft and CraftFinished while matching animator
 * triggers fire and production, speed-up or product UI is pushed. Production has to start through
 * the overload that takes a craft, because the inherited parameterless one throws.
 * CrafterNotEnoughContext keeps the controller and the craft, so buying the missing resources for
 * gold starts the same craft again. CrafterInteractor maps taps and focus to collecting, the craft
 * picker or the speed-up UI.
 */
using System;
using UnityEngine;
using Models;
using IoC;
using Lazy;
using Utils;
using UIControllers;

namespace Controllers
{
    public class CrafterControllerException : Exception
    {
        public CrafterControllerException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Remembers which craft was being started so the purchase callback can retry it with this same
    /// context.
    /// </summary>
    public class CrafterNotEnoughContext<T> : ProducerNotEnoughContext where T : ProducerUIControllersBank
    {
        protected AbstractCrafterController<T> controller;
        CraftGeneralModel craft;

        public CrafterNotEnoughContext(AbstractCrafterController<T> controller, CraftGeneralModel craft)
        {
            this.controller = controller;
            this.craft = craft;
        }

        public override void resourcesForGoldBought()
        {
            controller.startProduction(craft, this);
        }
    }

    public class CrafterController : AbstractCrafterController<CrafterUIControllersBank>
    {
    }

    public abstract class AbstractCrafterController<TUIControllersBank> : ProducerController<BuildingModel, CrafterNetworkHelper, TUIControllersBank>
        where TUIControllersBank : ProducerUIControllersBank
    {
        private LazyDependency<CraftUIController> _craftUIController = new LazyDependency<CraftUIController>();
        protected CraftUIController craftUIController { get { return _craftUIController.Force; } }

        /// <summary>
        /// Holds the craft being started so getDefaultNotEnoughContext can build a context for it.
        /// It is cleared only after a successful start, so after a failure it still names the craft
        /// that failed.
        /// </summary>
        public CraftGeneralModel craftNotEnoughFor = null;

        protected override IObjectInteractor createDefaultInteractor()
        {
            return new CrafterInteractor<AbstractCrafterController<TUIControllersBank>>(this);
        }

        /// <summary>
        /// Restores the UI and the animator trigger that match the saved state when the object
        /// loads.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            switch (Model.State)
            {
                case BuildingState.CraftFinished:
                    pushUI<AbstractObjectUIController>(UIControllersBank.Product);
                break;

                case BuildingState.Craft:
                    pushUI<AbstractObjectUIController>(UIControllersBank.Production);
                break;

                default:
                break;
            }

            InitAnimation();
        }


        // For the crafter we should not use
        public override void startProduction(INotEnoughtResourcesContext notEnoughContext = null)
        {
            throw new CrafterControllerException("User startProduction(CraftGeneralModel craftGeneralInfo) instead");
        }


        public override INotEnoughtResourcesContext getDefaultNotEnoughContext()
        {
            return new CrafterNotEnoughContext<TUIControllersBank>(this, craftNotEnoughFor);
        }

        protected override void startProductionUITask()
        {
            craftUIController.hide();
            pushUI<AbstractObjectUIController>(UIControllersBank.Production);
        }

        /// <summary>
        /// The producer is replaced before the base call so the base charges for and times this
        /// craft. After success the model enters Craft, the craft animation starts, and OnFocused
        /// reruns to push the speed-up UI. On a resource exception the producer is cleared and the
        /// exception is rethrown.
        /// </summary>
        public void startProduction(CraftGeneralModel craftGeneralInfo, INotEnoughtResourcesContext notEnoughContext = null)
        {
            try
            {
                craftNotEnoughFor = craftGeneralInfo;
                Model.Producer = new CraftModel(craftGeneralInfo);

                base.startProduction(notEnoughContext);

                Model.State = BuildingState.Craft;
                craftNotEnoughFor = null;
                OnCraftAnimation();
                interactor.OnFocused();

                // The key is the prefix plus 1 or 2, for example "cook_notification_1" for
                // "bl_oven".
                localNofit(IoCContainer.Resolve<LocalizationController>()[getNotifKey() + UnityEngine.Random.Range(1, 3)], Model.Producer.ProgressTime, 120d);
            }
            catch (UserControllerResourceException exception)
            {
                LogException(exception);
                Model.Producer = null;
                throw;
            }
        }

        /// <summary>
        /// Volcano, mill and oven kinds use the cook prefix; every other kind, including those not
        /// listed, uses the craft prefix.
        /// </summary>
        string getNotifKey()
        {
            string result = "craft_notification_";
            switch (Model.Kind)
            {
                case "bl_volcano":
                case "bl_mill":
                case "bl_oven":
                    result = "cook_notification_";
                    break;
                case "bl_workbench":
                case "bl_workshop":
                    result = "craft_notification_";
                    break;
            }
            return result;
        }


        public override void speedupProduction()
        {
            base.speedupProduction();
            Model.State = BuildingState.CraftFinished;
            OnCraftFinishedAnimation();

            tryCancelLocalNotif();
        }

        /// <summary>
        /// A WarehouseStateControllerException is logged and leaves the state CraftFinished, so a
        /// later tap can try again.
        /// </summary>
        public override void collectProduct()
        {
            try
            {
                base.collectProduct();
                turnIdle();
            }
            catch (WarehouseStateControllerException exception)
            {
                LogException(exception);
            }
        }

        public void turnIdle()
        {
            Model.State = BuildingState.Idle;
            OnIdleAnimation();
        }

        /// <summary>
        /// Every producer event handled here marks the craft finished and swaps the top UI for the
        /// product.
        /// </summary>
        protected override void handleEvent(ProducerEvent ev)
        {
            base.handleEvent(ev);

            Model.State = BuildingState.CraftFinished;
            replaceUI(UIControllersBank.Product);
            OnCraftFinishedAnimation();
        }


        /// <summary>
        /// These helpers need the animation controller to be a CrafterAnimationController; with any
        /// other type, or none, the cast gives null and the call throws NullReferenceException.
        /// </summary>
        protected void OnIdleAnimation()
        {
            ((AnimationController as CrafterAnimationController)).idle();
        }

        protected void OnCraftAnimation()
        {
            ((AnimationController as CrafterAnimationController)).craft();
        }

        protected void OnCraftFinishedAnimation()
        {
            ((AnimationController as CrafterAnimationController)).craftFinished();
        }

        /// <summary>
        /// States outside the three crafting states fire no trigger.
        /// </summary>
        protected void InitAnimation()
        {
            switch (Model.State)
            {
                case BuildingState.Idle:
                    OnIdleAnimation();
                    break;
                case BuildingState.Craft:
                    OnCraftAnimation();
                    break;
                case BuildingState.CraftFinished:
                    OnCraftFinishedAnimation();
                    break;
            }
        }

        public class CrafterInteractor<T> : PurchasableObjectInteractor<T>
            where T : AbstractCrafterController<TUIControllersBank>
        {
            public CrafterInteractor(T controller) : base(controller)
            {
            }

            /// <summary>
            /// A tap collects a finished craft; in every other state it only asks for the prince if
            /// needed.
            /// </summary>
            protected override void OnTappedControllerTask()
            {
                base.OnTappedControllerTask();

                switch (controller.Model.State)
                {
                    case BuildingState.CraftFinished:
                        controller.collectProduct();
                    break;

                    default:
                        controller.requestPrinceIfNeeded();
                    break;
                }
            }

            /// <summary>
            /// Idle opens the craft picker and Craft offers speed-up; CraftFinished pushes nothing,
            /// because it is neither focusable nor kept in focus.
            /// </summary>
            public override void OnFocused()
            {
                switch (controller.Model.State)
                {
                    case BuildingState.Idle:
                        controller.craftUIController.display(controller as CrafterController);
                    break;
                    case BuildingState.Craft:
                    {
                        controller.pushUI<AbstractObjectUIController>(controller.UIControllersBank.Speedup);
                    }
                    break;
                }
            }

            public override bool KeepInFocus {
                get {
                    return controller.Model.State != BuildingState.CraftFinished;
                }
            }

            public override bool Focusable {
                get {
                    return ! controller.Model.Stardust.HasValue &&
                            controller.Model.State != Models.BuildingState.CraftFinished;
                }
            }
        }
    }
}
