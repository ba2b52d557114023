/*
 * Fake rare object that registers itself in the IoC container on Awake. Through its default
 * interactor, it tells the TutorialController via raWandTapped whenever it is tapped, after the
 * base tap handling.
 */
using IoC;
using Lazy;
using Models;

namespace Controllers {
	public class RaWandController : FakeRareController {
		public RaWandController() : base() {
		}

		#region life cycle
		protected override void Awake() {
			base.Awake();

			// Registered under its own type so that lookups for RaWandController find this
			// instance.
			IoCContainer.RegisterInstance<RaWandController>(this);
		}
		#endregion

		protected override IObjectInteractor createDefaultInteractor() {
			return new RaWandInteractor(this);
		}

		public class RaWandInteractor : AbstractObjectController<FakeRareModel>.AbstractObjectInteractor<RaWandController> {
			private LazyDependency<TutorialController> _tutorialController = new LazyDependency<TutorialController>();
			protected TutorialController tutorialController {
				get {
					return _tutorialController.Force;
				}
			}

			public RaWandInteractor(RaWandController controller) : base(controller) {
			}

			protected override void OnTappedControllerTask() {
				base.OnTappedControllerTask();

				tutorialController.raWandTapped();
			}
		}
	}
}
