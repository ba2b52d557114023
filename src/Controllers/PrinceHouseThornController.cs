/*
 * Controls a thorn obstacle that the player clears one unit at a time, with each chop costing one
 * stardust. Chops are throttled to one per half second and stop once the model's remaining
 * resource reaches zero. The final chop plays the tap animation rather than the chop animation.
 * Each accepted chop charges the user, shows the expense as a flying message and sends a chop
 * request.
 */
using UnityEngine;
using Time = UnityEngine.Time;
using Models;
using Prefabs;
using Utils;
using Lazy;

namespace Controllers {
	public class PrinceHouseThornController : AbstractObjectController<GarbageModel> {
		private LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
		protected UserController userController {get{return _userController.Force;}}

		private LazyDependency<FlyingMessageController> _flyingMessageController = new LazyDependency<FlyingMessageController>();
		protected FlyingMessageController flyingMessageController {get{return _flyingMessageController.Force;}}

		protected override void Awake() {
			base.Awake();
			IoC.IoCContainer.RegisterInstance(this);
		}

		protected override IObjectInteractor createDefaultInteractor() {
			return new PrinceHouseThornInteractor(this);
		}

		/// <summary>
		/// Starts at zero, so the first chop is accepted only once game time has passed half a
		/// second.
		/// </summary>
		private float lastChopTime = 0.0f;

		public void chop() {
			// The gap must be strictly more than 0.5 s. With a chop accepted at t=2.0, a tap at
			// t=2.3 is ignored and one at t=2.6 goes through.
			if ( (Model.RestResource > 0) && (Time.time - lastChopTime > 0.5f) ) {
				lastChopTime = Time.time;
				Model.RestResource--;
				if (Model.RestResource == 0) {
					AnimationController.tapped();
				}
				else {
					AnimationController.chopped();
				}

                userController.charge(Stardust.create(1));
                flyingMessageController.emitExpence(Stardust.create(1), this);

				new ChopPrinceHouseThornRequest().run(this);
			}
		}
			
		/// <summary>
		/// Looked up again on every access with GetComponentInChildren rather than cached.
		/// </summary>
		public GarbageAnimationController AnimationController {get{return GetComponentInChildren<GarbageAnimationController>();}}

		public class PrinceHouseThornInteractor : AbstractObjectInteractor<PrinceHouseThornController> {
			private LazyDependency<TutorialController> _tutorialController = new LazyDependency<TutorialController>();
			protected TutorialController tutorialController {get{return _tutorialController.Force;}}

			public PrinceHouseThornInteractor(PrinceHouseThornController controller) : base(controller) {
			}

			protected override void OnTappedControllerTask() {
				// A tap on the controller only reports to the tutorial. The base controller tap
				// task is not called.
				tutorialController.princeHouseThornTapped();
			}

			protected override void OnTappedViewTask() {
				base.OnTappedViewTask();
				controller.AnimationController.tapped();
			}

            public override bool Focusable {
                get { return true; }
            }
		}
	}
}
