/*
 * Base for producing objects, sharing the start, speedup and collect flows among its subclasses.
 * Each flow runs a data task (charge the user, adjust the model, send a request) before a UI task,
 * and when the data task throws, the UI task never runs. The Event property schedules handleEvent
 * for the event's fire time through a named Unity invoke, and assigning null cancels it. Services
 * are held as LazyDependency fields and read through their Force values.
 */
using UnityEngine;

using IoC;
using UIControllers;
using Utils;
using Lazy;
using Models;
using UnityDI;

namespace Controllers {
    /// <summary>
    /// Wraps a fire time that is on the same clock as timeProvider.time.
    /// </summary>
    public class ProducerEvent {
        public ProducerEvent(double fireTime) {
            FireTime = fireTime;
        }

        public double FireTime { get; private set; }
    }

    public abstract class ProducerController<TModel, TNetworkHelper, TUIControllersBank>: PurchasableObjectController
        <TModel, TNetworkHelper>, IAbstractObjectController, IPurchasableObjectController, IWithUIStack, IProducerController
            where TModel : IProducerWrapperModel, new()
            where TNetworkHelper : IProducerNetworkHelper, new()
            where TUIControllersBank: ProducerUIControllersBank {

        protected ProducerController() {
        }

        IProducerModel IProducerController.Model {
            get {
                return Model;
            }
        }

        IProducerNetworkHelper IProducerController.NetworkHelper {
            get {
                return NetworkHelper;
            }
        }
        
        private ProducerEvent ev;

        private LazyDependency<TUIControllersBank> _UIControllersBank = new LazyDependency<TUIControllersBank>(false);

        private LazyDependency<ScreenUIController> _screenUIController = new LazyDependency<ScreenUIController>(false);
        private LazyDependency<ITimeProvider> _timeProvider = new LazyDependency<ITimeProvider>(false);
        private LazyDependency<NotEnoughResourcesUIController> _notEnoughResourcesUIController = new LazyDependency<NotEnoughResourcesUIController>(false);
        private LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>(false);
        private LazyDependency<FlyingMessageController> _flyingMessageController = new LazyDependency<FlyingMessageController>(false);
        private LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
        private LazyDependency<WarehouseStateController> _warehouseStateController = new LazyDependency<WarehouseStateController>(false);
        private LazyDependency<WarehouseCapacityUIController> _warehouseCapacityUIController = new LazyDependency<WarehouseCapacityUIController>(false);

        public TUIControllersBank UIControllersBank {
            get { return _UIControllersBank.Force; }
        }

        protected ScreenUIController screenUIController {
            get { return _screenUIController.Force; }
        }

        protected ITimeProvider timeProvider {
            get { return _timeProvider.Force; }
        }

        protected NotEnoughResourcesUIController notEnoughResourcesUIController {
            get { return _notEnoughResourcesUIController.Force; }
        }

        protected GesturesContextManager gesturesContextManager {
            get { return _gesturesContextManager.Force; }
        }

        protected FlyingMessageController flyingMessageController {
            get { return _flyingMessageController.Force; }
        }

        protected UserController userController {
            get { return _userController.Force; }
        }

        protected WarehouseStateController warehouseStateController {
            get { return _warehouseStateController.Force; }
        }

        protected WarehouseCapacityUIController warehouseCapacityUIController {
            get { return _warehouseCapacityUIController.Force; }
        }

        public virtual INotEnoughtResourcesContext getDefaultNotEnoughContext() {
            return new ProducerNotEnoughContext(this);
        }

        /// <summary>
        /// Charging comes first, so if charge throws, the start time and the request are both
        /// skipped.
        /// </summary>
        protected virtual void startProductionDataTask(INotEnoughtResourcesContext notEnoughContext) {
            userController.charge(Model.Raw, notEnoughContext);
            Model.StartTime = timeProvider.time;
            new StartProductionRequest().run(this);
        }

        protected virtual void startProductionUITask() {
            popUI<IEmbracingUIController>();
            popUI<IIconUIController>();

            if(UIControllersBank.Production != null) {
                pushUI(UIControllersBank.Production);
            }
        }

        public virtual void startProduction(INotEnoughtResourcesContext notEnoughContext = null) {
            try {
                // A null context is replaced by the default ProducerNotEnoughContext for this
                // producer.
                startProductionDataTask(notEnoughContext ?? getDefaultNotEnoughContext());
                startProductionUITask();
            } catch (UserControllerResourceException e) {
                LogException(e);
                throw;
            }
        }

        protected virtual void speedupProductionDataTask() {
            userController.charge(Model.SpeedupCost);
            // Backdates the start so that elapsed time is ProgressTime + 1. At time 1000 with
            // ProgressTime 60, StartTime becomes 939 and 61 s have elapsed. Setting Event to null
            // cancels the pending handleEvent.
            Model.StartTime = timeProvider.time - Model.ProgressTime - 1;
            Event = null;
            new SpeedupProductionRequest().run(this);
        }

        protected virtual void speedupProductionUITask() {
            gesturesContextManager.popContext();
            // The UI is replaced only when the product controller is an icon controller.
            if(UIControllersBank.Product is IIconUIController) {
                replaceUI(UIControllersBank.Product);
            }
        }

        public virtual void speedupProduction() {
            try {
                speedupProductionDataTask();
                speedupProductionUITask();
            } catch (UserControllerResourceException e) {
                LogException(e);
                throw;
            }
        }

        protected virtual void warehouseOverflowCheckWhenCollectionProduct() {
            warehouseStateController.reserve(Model.Product, false);
        }

        public virtual void collectProduct() {
            try {
                // The warehouse reservation comes before everything else, so a failed reservation
                // emits no heap, sends no request and keeps the UI.
                warehouseOverflowCheckWhenCollectionProduct();
                fallingResourceHeapUIController.emit(this, Model.Product);

                new CollectProductRequest().run(this);
                popUI();
            } catch (WarehouseStateControllerException e) {
                LogException(e);
                flyingMessageController.emit(LangKeys.WarehouseOverflow, this);
                warehouseCapacityUIController.display(null);
                throw;
            }
        }

        protected virtual void handleEvent(ProducerEvent ev) {
            var currentGesturesContext = gesturesContextManager.peekContext();
            // Only an object focus gesture context on top of the stack is popped. Any other
            // context stays.
            if(currentGesturesContext is ObjectFocusGesturesContext) {
                gesturesContextManager.popContext();
            }
            Event = null;
        }

        /// <summary>
        /// A parameterless overload is needed because Unity's named invoke calls the method with no
        /// arguments.
        /// </summary>
        private void handleEvent() {
            handleEvent(ev);
        }

        public virtual ProducerEvent Event {
            get { return ev; }
            set {
                ev = value;
                if(ev != null) {
                    // Delay in seconds until the fire time. For example, FireTime 1030 at time
                    // 1000 schedules handleEvent 30 s ahead.
                    var tooLateFor = ev.FireTime - timeProvider.time;
                    this.InvokeUnique("handleEvent", (float)tooLateFor);
                } else {
                    CancelInvoke("handleEvent");
                }
            }
        }
    }
}
