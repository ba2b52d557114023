/*
 * Forms the base for objects the player can buy, pairing each model with a network helper whose
 * type comes from the generic argument. Setting Model creates the helper on the first assignment
 * and then points it at the new model, so the helper tracks the latest model. After a sale, the
 * object is bound to its position in the world. The default interactor ignores focus, plays the
 * tap animation, and is focusable only while the model's stardust has no value.
 */
using UnityEngine;
using Models;
using UIControllers;
using Utils;
using Prefabs;
using IoC;
using Lazy;

namespace Controllers {
	public abstract class PurchasableObjectController<TModel, TNetworkHelper> : AbstractObjectController<TModel>, IAbstractObjectController, IPurchasableObjectController, IWithUIStack where TModel : IPurchasableObjectModel, new() where TNetworkHelper : IPurchasableObjectNetworkHelper, new() {
		private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
		protected WorldController worldController {get{return _worldController.Force;}}
		
		public TNetworkHelper NetworkHelper {get; protected set;}

		protected override IObjectInteractor createDefaultInteractor() {
			return new PurchasableObjectInteractor<PurchasableObjectController<TModel, TNetworkHelper>>(this);
		}

		public override TModel Model {
			get {
				return base.Model;
			}
			protected set {
				base.Model = value;
				// The helper is created once and reused on later assignments. Only its Model is
				// swapped.
				if (NetworkHelper == null) {
					NetworkHelper = new TNetworkHelper();
				}
				NetworkHelper.Model = Model;
			} 
		}

		IPurchasableObjectNetworkHelper IPurchasableObjectController.NetworkHelper {get{return NetworkHelper;}}
		IPurchasableObjectModel IPurchasableObjectController.Model {get{return Model;}}

		/// <summary>
		/// Does nothing by default; subclasses can override it to hook in before a sale.
		/// </summary>
		public virtual void preSale() {}

		public virtual void sold() {
			worldController.bindObjectToPosition(this);
		}

		public class PurchasableObjectInteractor<T> : AbstractObjectInteractor<T> where T : PurchasableObjectController<TModel, TNetworkHelper> {
		    public PurchasableObjectInteractor(T controller) : base(controller) {
		    }

		    public override void OnFocused() {
		    }

			protected override void OnTappedViewTask() {
				controller.AnimationController.tapped();
			}

            public override bool Focusable {
                get { return !controller.Model.Stardust.HasValue; }
            }
		}
	}
}
