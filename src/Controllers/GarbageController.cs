/*
 * Controls a garbage object the player chops one unit at a time: each chop takes one from
 * Model.RestResource, collects stardust, updates the view stage, and plays a chop animation or, on
 * the last unit, the disappear animation. After the last unit, once all resource incomes are
 * emitted and the animation stops, the object destroys itself. It acts as its own
 * not-enough-resources context and only pops the gestures context before the dialog appears.
 * Shared dependencies resolve lazily through a static holder, and the interactor offers the
 * chopping UI while resources remain.
 */
using System;
using System.Collections;
using IoC;
using Lazy;
using Models;
using UIControllers;
using UnityEngine;
using Time = UnityEngine.Time;
using Utils;

namespace Controllers
{
    public class GarbageController : AbstractObjectController<Models.GarbageModel>, INotEnoughtResourcesContext
    {
        public static class GarbageControllerDependencies
        {
            private static LazyDependency<GarbageUIControllersBank> _garbageUIControllersBank = new LazyDependency<GarbageUIControllersBank>();
            public static GarbageUIControllersBank garbageUIControllersBank { get { return _garbageUIControllersBank.Force; } }

            private static LazyDependency<FlyingMessageController> _flyingMessageController = new LazyDependency<FlyingMessageController>();
            public static FlyingMessageController flyingMessageController { get { return _flyingMessageController.Force; } }

            private static LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>();
            public static GesturesContextManager gesturesContextManager { get { return _gesturesContextManager.Force; } }

            private static LazyDependency<NotEnoughResourcesUIController> _notEnoughResourcesUIController = new LazyDependency<NotEnoughResourcesUIController>();
            public static NotEnoughResourcesUIController notEnoughResourcesUIController { get { return _notEnoughResourcesUIController.Force; } }

            private static LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>(true);
            public static ModelsDirectory modelsDirectory { get { return _modelsDirectory.Force; } }

            private static LazyDependency<StorageController> _storageController = new LazyDependency<StorageController>(true);
            public static StorageController storageController { get { return _storageController.Force; } }

            private static LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
            public static UserController userController { get { return _userController.Force; } }

            private static LazyDependency<WarehouseStateController> _warehouseStateController = new LazyDependency<WarehouseStateController>();
            public static WarehouseStateController warehouseStateController { get { return _warehouseStateController.Force; } }

        }

        /// <summary>
        /// Looked up in Start by matching Kind, so it is not ready during Awake.
        /// </summary>
        public GarbageGeneralModel GeneralModel { get; protected set; }

        /// <summary>
        /// Starts at 0, so the first chop is accepted once Time.time passes half a second.
        /// </summary>
        public float lastChopTime = 0;

        private IGarbageViewController viewController;

        protected override void Awake()
        {
            base.Awake();

            viewController = GetComponentInChildren<IGarbageViewController>();
        }

        protected override IObjectInteractor createDefaultInteractor()
        {
            return new GarbageInreractor<GarbageController>(this);
        }


        protected override void Start()
        {
            base.Start();

            GeneralModel = GarbageControllerDependencies.modelsDirectory.Garbage.Find(garbageGeneralModel => garbageGeneralModel.Kind == Model.Kind);
            refreshView();
        }

        /// <summary>
        /// Picks a view stage from the remaining resources. With a total of 3: 3 is untouched, 2 is
        /// first hit, 1 and 0 are last but one. A total of 1 with 1 left still counts as untouched
        /// because equality is checked first.
        /// </summary>
        protected virtual void refreshView()
        {
            if (Model.RestResource == Model.TotalResource)
            {
                viewController.untouched();
            }
            else if (Model.RestResource > 1)
            {
                viewController.firstHit();
            }
            else
            {
                viewController.lastButOneHit();
            }
        }

        public void resourcesForGoldBeforeDialogDisplayed()
        {
            GarbageControllerDependencies.gesturesContextManager.popContext();
        }

        public void resourcesForGoldBought()
        {
        }

        public void resourcesForGoldCanceled()
        {
        }

        private int expenseCounter = 0;

        /// <summary>
        /// More than half a second must pass between chops, and at least one unit must remain.
        /// </summary>
        public bool couldBeChopped()
        {
            return Time.time - lastChopTime > 0.5f && Model.RestResource > 0;
        }

        /// <summary>
        /// Does not check couldBeChopped itself, so callers gate it. A remaining count of 1 drops
        /// to 0, which triggers disappear instead of chopped.
        /// </summary>
        public virtual void chop()
        {
            lastChopTime = Time.time;

            StardustController.collect(true);

            Model.RestResource -= 1;
            refreshView();

            if (Model.RestResource == 0)
            {
                AnimationController.disappear();
            }
            else
            {
                AnimationController.chopped();
            }

            requestPrinceIfNeeded();

            // The key ends in 1 or 2 because Unity's integer Random.Range excludes its upper
            // bound.
            localNofit(IoCContainer.Resolve<LocalizationController>()["stardust_notification_" + UnityEngine.Random.Range(1, 3)], 1200, 120);
        }

        public bool ShouldDisplayDialog
        {
            get { return true; }
        }

        /// <summary>
        /// Polls once per frame until the disappear animation ends, so the object is not destroyed
        /// mid-animation.
        /// </summary>
        private IEnumerator lateAllResourceIncomesEmited()
        {
            while (AnimationController.isPlaying) yield return null;

            destroy();
        }

        /// <summary>
        /// Only an emptied garbage starts the delayed destruction; partially chopped garbage stays.
        /// </summary>
        public override void allResourceIncomesEmited()
        {
            if (Model.RestResource == 0) StartCoroutine(lateAllResourceIncomesEmited());
        }

        public void appear()
        {
            AnimationController.appear();
        }

        /// <summary>
        /// Searches the children on every access instead of caching, and returns the first match.
        /// </summary>
        public IGarbageAnimationController AnimationController
        {
            get
            {
                return GetComponentInChildren<IGarbageAnimationController>();
            }
        }

        public class GarbageInreractor<T> : AbstractObjectInteractor<T>
            where T : GarbageController
        {
            public GarbageInreractor(T controller) : base(controller)
            {
            }

            public override void OnFocused()
            {
                if (OnFocusedWithinLockedLocation())
                {
                    return;
                }

                // Chopping UI is pushed only while resources remain and no embracing UI is on top
                // of the stack.
                if (controller.Model.RestResource > 0 && controller.peekUI<IEmbracingUIController>() == null)
                {
                    controller.pushUI<AbstractObjectUIController>(GarbageControllerDependencies.garbageUIControllersBank.Chopping);
                }
            }

            public override bool KeepInFocus
            {
                get
                {
                    return controller.Model.RestResource > 0;
                }
            }

            public override bool Focusable
            {
                get
                {
                    return !controller.Model.Stardust.HasValue;
                }
            }

            /// <summary>
            /// Plays the tap animation without calling the base view task.
            /// </summary>
            protected override void OnTappedViewTask()
            {
                controller.AnimationController.tapped();
            }
        }
    }
}
