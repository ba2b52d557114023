/*
 * Fake rare object that registers itself in the IoC container on Awake. Through its default
 * interactor, it tells the TutorialController via raRoseTapped whenever it is tapped, after the
 * base tap handling.
 */
using IoC;
using Lazy;
using Models;

namespace Controllers {
	public class RaRoseController : FakeRareController {
		public RaRoseController() : base() {
		}

		#region life cycle
		protected override void Awake() {
			base.Awake();

			// Registered under its own type so that lookups for RaRoseController find this
			// instance.
			IoCContainer.RegisterInstance<RaRoseController>(this);
		}
		#endregion

		protected override IObjectInteractor createDefaultInteractor() {
			return new RaRoseInteractor(this);
		}

		public class RaRoseInteractor : AbstractObjectController<FakeRareModel>.AbstractObjectInteractor<RaRoseController> {
			private LazyDependency<TutorialController> _tutorialController = new LazyDependency<TutorialController>();
			protected TutorialController tutorialController {
				get {
					return _tutorialController.Force;
				}
			}

			public RaRoseInteractor(RaRoseController controller) : base(controller) {
			}

			protected override void OnTappedControllerTask() {
				base.OnTappedControllerTask();

				tutorialController.raRoseTapped();
			}
		}
	}
}
