/*
 * Controls a sellable decoration: it exposes its network helper and model through
 * ISellableObjectController, releases its world position after a sale, and plays a tap animation
 * when sold or tapped. Its interactor offers the sell UI on focus unless the object sits in a
 * locked location.
 */
using UnityEngine;
using IoC;
using Lazy;
using UIControllers;

namespace Controllers
{
    public class DecorController : PurchasableObjectController<Models.DecorModel, DecorNetworkHelper>, IAbstractObjectController, IPurchasableObjectController, ISellableObjectController, IWithUIStack
    {
        /// <summary>
        /// The explicit interface members return the base typed helper and model under the sellable
        /// interfaces.
        /// </summary>
        ISellableObjectNetworkHelper ISellableObjectController.NetworkHelper {
            get {
                return base.NetworkHelper;
            }
        }

        Models.ISellableObjectModel ISellableObjectController.Model {
            get {
                return base.Model;
            }
        }

        public void beforeSale()
        {
        }

        /// <summary>
        /// Releasing the grid position lets the cell be reused once the decoration is sold.
        /// </summary>
        public void afterSale()
        {
            worldController.unbindObjectFromPosition(this);
        }


        public override void sold()
        {
            base.sold();

            AnimationController.tapped();
        }

        protected override IObjectInteractor createDefaultInteractor()
        {
            return new DecorInretactor(this);
        }


        public class DecorInretactor : AbstractObjectInteractor<DecorController>
        {
            private LazyDependency<DecorUIControllersBank> _decorUIControllersBank = new LazyDependency<DecorUIControllersBank>();
            protected DecorUIControllersBank decorUIControllersBank { get { return _decorUIControllersBank.Force; } }

            public DecorInretactor(DecorController controller) : base(controller)
            {
            }

            protected override void OnTappedViewTask()
            {
                base.OnTappedViewTask();

                controller.AnimationController.tapped();
            }

            public override bool Focusable {
                get {
                    return ! controller.Model.Stardust.HasValue;
                }
            }

            public override void OnFocused()
            {
                if (!OnFocusedWithinLockedLocation())
                {
                    controller.pushUI<UIControllers.AbstractObjectUIController>(decorUIControllersBank.Sell);
                }
            }


            /// <summary>
            /// A decoration always stays in focus once focused.
            /// </summary>
            public override bool KeepInFocus {
                get {
                    return true;
                }
            }
        }
    }
}
