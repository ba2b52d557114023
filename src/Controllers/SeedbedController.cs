/*
 * Runs a seedbed through three states: empty (OutOfCrops), growing (UnderCrops) and Ripe. Planting
 * works only through the overload that takes plant info. That overload creates a plant producer,
 * starts production, spawns the plant prefab and schedules a local notification, while the
 * inherited parameterless overload throws. The Plant setter keeps the planted and not-planted
 * children, the particles and the plant's growth animation in step with the model. It refreshes
 * growth once right away and once more at the halfway point. Finishing or speeding up makes the
 * bed ripe, and collecting returns it to empty and destroys the plant.
 */
using System;
using UnityEngine;
using Models;
using Prefabs;
using Utils;
using Lazy;
using UIControllers;

namespace Controllers {
	/// <summary>
	/// Thrown when the inherited parameterless startProduction is called on a seedbed.
	/// </summary>
	public class SeedbedControllerException : Exception {
		public SeedbedControllerException(string message) : base(message) {}
	}

	public class SeedbedController : ProducerController<SeedbedModel, SeedbedNetworkHelper, SeedbedUIControllersBank> {
		public static string Kind = "sb_first";

		public static Position[] Positions = {
            new Position (13, 11, 0),
			new Position(13, 9, 0),
			new Position(15, 9, 0),
		};

        /// <summary>
        /// Each hint position is the matching seedbed position shifted by one on the first two
        /// axes, so (13, 11, 0) pairs with (14, 12, 0).
        /// </summary>
        public static Position[] TutorialHintPosition = {
            new Position (14, 12, 0),
            new Position (14, 10, 0),
            new Position (16, 10, 0),
        };

		private ParticleSystem particles;

		private Transform notPlantedTransform;
		private Transform plantedTransform;
		private Transform plant;

		protected override void Awake() {
			base.Awake();
			// The lookups include inactive children because one of the two state objects is always
			// hidden.
			notPlantedTransform = this.findFirstChildWithTag("Seedbed Not Planted", includeInactive: true);
			plantedTransform = this.findFirstChildWithTag("Seedbed Planted", includeInactive: true);
			particles = GetComponentInChildren<ParticleSystem>();
		}

		protected override IObjectInteractor createDefaultInteractor() {
			return new SeedbedInteractor(this);
		}

		protected override void Start() {
			base.Start();
			// A seedbed out of crops starts with no plant. Any other state rebuilds the plant
			// prefab on load.
			Plant = Model.State == SeedbedState.OutOfCrops ? null : PrefabsFactory.createSeebedPlant(this);
			refreshParticles();
		}

		Transform Plant {
			set {
				plant = value;
				// Setting null shows the not-planted child. Setting a plant shows the planted
				// child and syncs its growth.
				var isPlanted = plant != null;

				notPlantedTransform.gameObject.SetActive(!isPlanted);
				plantedTransform.gameObject.SetActive(isPlanted);
				refreshParticles();
				if (isPlanted) {
					if (Model.State != SeedbedState.Ripe) {
						// This is the time left until the halfway point of production. For
						// example, with StartTime 100, ProgressTime 60 and time 110, it gives 100
						// + 30 - 110 = 20 s, so growth is refreshed now and again in 20 s. Past
						// the halfway point, no second refresh is scheduled.
						float restTime = (float)(Model.StartTime + Model.ProgressTime / 2 - timeProvider.time);
						refreshPlantAnimator();
						if (restTime > 0) {
							this.InvokeUnique("refreshPlantAnimator", restTime);
						}
					} else {
						// A ripe plant is shown fully grown.
						refreshPlantAnimator(100);
					}
				}
			}
		}

		private void refreshParticles() {
			particles.gameObject.SetActive(Model.State == SeedbedState.Ripe);
		}

		/// <summary>
		/// The value is a growth percentage from 0 to 100. Particles are refreshed too, because
		/// ripeness may have changed.
		/// </summary>
		private void refreshPlantAnimator(int normalizedTime) {
			refreshParticles();
			if (plant != null) {
				plant.GetComponent<PlantAnimationController>().normalizedGrowingTime = normalizedTime;
			}
		}

		private void refreshPlantAnimator() {
			if (Model.Producer != null) {
				// Growth is the share of production already done. RestTime equal to ProgressTime
				// gives 0, and RestTime 0 gives 100, with the clamp keeping out-of-range values
				// between 0 and 100. Without a producer, nothing is updated.
				refreshPlantAnimator(Mathf.Clamp((int)((1 - Model.Producer.RestTime / Model.Producer.ProgressTime) * 100), 0, 100));
			}
		}

		protected override void handleEvent(ProducerEvent ev) {
			base.handleEvent(ev);
			// A producer event marks the bed ripe, shows full growth and pops the current panel.
			Model.State = SeedbedState.Ripe;
            refreshPlantAnimator(100);
			popUI();
		}

		public override void startProduction(INotEnoughtResourcesContext notEnoughContext = null) {
			throw new SeedbedControllerException("Use startProduction(PlantGeneralModel plantGeneralInfo) instead");
		}

		/// <summary>
		/// Left empty, so starting production opens no base UI.
		/// </summary>
		protected override void startProductionUITask() {}

		public void startProduction(PlantGeneralModel plantGeneralInfo, INotEnoughtResourcesContext notEnoughContext = null) {
			// Only an empty seedbed can be planted. Calls in any other state do nothing.
			if (Model.State == SeedbedState.OutOfCrops) {
				Model.State = SeedbedState.UnderCrops;
				Model.Producer = new PlantModel(plantGeneralInfo);
				requestPrinceIfNeeded();
				base.startProduction(notEnoughContext);
				Plant = PrefabsFactory.createSeebedPlant(this);
				AnimationController.tapped();

				// Random.Range with integer bounds excludes the upper one, so the text key ends in
				// 1 or 2. The notification is timed to the producer's ProgressTime.
				localNofit(
					IoC.IoCContainer.Resolve<LocalizationController>()["harvest_notification_" + UnityEngine.Random.Range(1, 3)], 
                	Model.Producer.ProgressTime, 
					120);
			}
		}

		public override void speedupProduction() {
			try {
				// The state is set to Ripe before the base speedup. If that speedup throws
				// UserControllerResourceException, the state goes back to UnderCrops and the steps
				// after it are skipped, so any scheduled halfway refresh stays pending.
				Model.State = SeedbedState.Ripe;
				base.speedupProduction();
				CancelInvoke("refreshPlantAnimator");
				refreshPlantAnimator();
				tryCancelLocalNotif();
			} catch(UserControllerResourceException e) {
				LogException(e);
				Model.State = SeedbedState.UnderCrops;
			}
		}

		public override void collectProduct() {
			try {
				// If the base collect throws WarehouseStateControllerException, the exception is
				// logged and the bed stays ripe, because turnOutOfCrops is never reached.
				base.collectProduct();
				turnOutOfCrops();
				AnimationController.tapped();
				flyingMessageController.emitIncome(Model.Product[0]);
			} catch(WarehouseStateControllerException e) {
				LogException(e);
			}
		}

		public void turnOutOfCrops() {
			Model.State = SeedbedState.OutOfCrops;
			// This expects a plant to exist. Its object is destroyed before the setter switches
			// the bed to the not-planted look.
			GameObject.Destroy(plant.gameObject);
			Plant = null;
		}

		void OnEnable() {
			// The Started guard skips refreshes before Start has run. After that, re-enabling
			// resyncs growth with the producer's current rest time.
			if (Started) {
				refreshPlantAnimator();
			}
		}

		public Transform getPlantContainer() {
			return this.findFirstChildWithTag("Scale On Tap");
		}

		public override void sold() {
			base.sold();
			AnimationController.tapped();
		}
			
		public class SeedbedInteractor : PurchasableObjectInteractor<SeedbedController> { 
			public SeedbedInteractor(SeedbedController controller) : base(controller) {
			}

			/// <summary>
			/// An empty seedbed pushes its preproduction panel when focused, a growing one its speedup
			/// panel and a ripe one its product panel.
			/// </summary>
			public override void OnFocused() {
				switch (controller.Model.State) {
					case SeedbedState.OutOfCrops:
						controller.pushUI<AbstractObjectUIController>(controller.UIControllersBank.Preproduction);
						break;
					case SeedbedState.UnderCrops:
						controller.pushUI<AbstractObjectUIController>(controller.UIControllersBank.Speedup);
						break;
					case SeedbedState.Ripe:
						controller.pushUI<AbstractObjectUIController>(controller.UIControllersBank.Product);
						break;
				}
			}

            public override bool KeepInFocus {
                get { return true; }
            }
		}
	}
}
