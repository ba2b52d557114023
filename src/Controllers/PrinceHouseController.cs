/*
 * Drives a building that, once idle, shows an icon and a notification animation whenever the user
 * has rewards waiting. While it is enabled, collection-change and achievement events each re-run
 * the same icon refresh. That refresh reads counts from the user model, and rewarded achievements
 * take precedence over collected collections. Production start and speedup also pass construction
 * milestones to the tutorial controller. The nested interactor reports taps to the tutorial by
 * building state, then runs the base tap handling, and opens the house panel on focus while the
 * building is idle.
 */
using UnityEngine;
using Models;
using UIControllers;
using Lazy;
using Events;
using IoC;

namespace Controllers {
	public class PrinceHouseController : BuildingController {
		private LazyDependency<PrinceHouseUIControllersBank> _princeHouseUIControllersBank = new LazyDependency<PrinceHouseUIControllersBank>();
		protected PrinceHouseUIControllersBank princeHouseUIControllersBank {get{return _princeHouseUIControllersBank.Force;}}

		private LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
		protected UserController userController {get{return _userController.Force;}}

		private LazyDependency<TutorialController> _tutorialController = new LazyDependency<TutorialController>();
		protected TutorialController tutorialController {get{return _tutorialController.Force;}}

		protected override void Awake() {
			base.Awake();
			// Base setup runs first, then this instance is registered with the container under its
			// own type.
			IoCContainer.RegisterInstance(this);
		}

		protected override IObjectInteractor createDefaultInteractor() {
			return new PrinceHouseInteractor(this);
		}

		protected override void Start() {
			base.Start();

			// Only an idle building gets the reward icon at start. refreshIcon checks the Idle
			// state again, so later events on a non-idle building also do nothing.
			if (Model.State == BuildingState.Idle) {
				refreshIcon();
			}
		}

		/// <summary>
		/// Handlers added here are removed in OnDisable with the same delegates, so a disabled
		/// house is never refreshed and re-enabling does not stack duplicate subscriptions.
		/// </summary>
		void OnEnable() {
			GameEvents.Collection[CollectionEventType.ElementChanged] += OnCollectionElementChanged;
			GameEvents.Achievements[QuestsEventType.Modified] += OnAchievementModified;
			GameEvents.Achievements[QuestsEventType.Finish] += OnAchievementFinished;
		}

		void OnDisable() {
			GameEvents.Collection[CollectionEventType.ElementChanged] -= OnCollectionElementChanged;
			GameEvents.Achievements[QuestsEventType.Modified] -= OnAchievementModified;
			GameEvents.Achievements[QuestsEventType.Finish] -= OnAchievementFinished;
		}

		/// <summary>
		/// Picks one of three outcomes: the achievements icon, the collections icon, or no icon. If
		/// both kinds of reward are pending, the achievements icon wins.
		/// </summary>
		private void refreshIcon() {
			if (Model.State == BuildingState.Idle) {
				bool hasCollectedCollections = userController.Model.HasCollectedCollections;
				bool hasRewardedAchievements = userController.Model.HasRewardedAchievements;

				if (hasRewardedAchievements) {
					replaceUI(princeHouseUIControllersBank.AchievementsIcon);
					(AnimationController as IObjectWithNotificationAnimationController).showNotification();
					var differentRewardedAchievementsCount = userController.Model.DifferentRewardedAchievementsCount;
					// The label shows a count only when it is above one. For example, 3 rewarded
					// achievements give "3", and a single one leaves the label empty.
					var text = differentRewardedAchievementsCount > 1 ? differentRewardedAchievementsCount.ToString() : string.Empty;

					// The label is set only when the top of the UI stack is a labelled
					// prince-house icon. Otherwise the count is skipped.
					var princeHouseIconWithLabel = peekUI<PrinceHouseIconWithLabelUIController>();
					if (princeHouseIconWithLabel != null) {
						princeHouseIconWithLabel.label.text = text;
					}
				} else {
					if (hasCollectedCollections) {
						replaceUI(princeHouseUIControllersBank.CollectionsIcon);
						(AnimationController as IObjectWithNotificationAnimationController).showNotification();
						var differentCollectedCollectionsCount = userController.Model.DifferentCollectedCollectionsCount;
						var text = differentCollectedCollectionsCount > 1 ? differentCollectedCollectionsCount.ToString() : string.Empty;

						var princeHouseIconWithLabel = peekUI<PrinceHouseIconWithLabelUIController>();
						if (princeHouseIconWithLabel != null) {
							princeHouseIconWithLabel.label.text = text;
						}
					} else {
						// With nothing to collect, the current UI is popped and the notification
						// animation is switched off.
						popUI();
						(AnimationController as IObjectWithNotificationAnimationController).hideNotification();
					}
				}
			}
		}

		private void OnCollectionElementChanged(CollectionElement collectionElement) {
			refreshIcon();
		}

		private void OnAchievementModified(AchievementModel achievement) {
			refreshIcon();
		}

		private void OnAchievementFinished(AchievementModel achievement) {
			refreshIcon();
		}

		protected override void speedupProductionUITask() {
			// The embracing UI is popped before the base speedup task runs.
			popUI<IEmbracingUIController>();
			base.speedupProductionUITask();
		}

		public override void startProduction(INotEnoughtResourcesContext notEnoughContext = null) {
			base.startProduction(notEnoughContext);
			// The tutorial hears of construction only after base production has started, and the
			// same holds for completion after the base speedup.
			tutorialController.princeHouseConstructionBegan();
		}

		public override void speedupProduction() {
			base.speedupProduction();
			tutorialController.princeHouseConstructed();
		}

		/// <summary>
		/// The base handler is not called. Any producer event takes the speedup path, so a finished
		/// construction also sends the tutorial's constructed step.
		/// </summary>
		protected override void handleEvent(ProducerEvent ev) {
			speedupProduction();
		}

		public class PrinceHouseInteractor : BuildingInteractor<PrinceHouseController> {
			private LazyDependency<PrinceHouseUIController> _princeHouseUIController = new LazyDependency<PrinceHouseUIController>();
			protected PrinceHouseUIController princeHouseUIController {get{return _princeHouseUIController.Force;}}

			public PrinceHouseInteractor(PrinceHouseController controller) : base(controller) {
				
			}

			public override void OnFocused() {
				base.OnFocused();

				// The house panel opens on focus only while the building is idle. In other states
				// the base focus handling runs alone.
				if (controller.Model.State == BuildingState.Idle) {
					princeHouseUIController.display();
				}
			}

			protected override void OnTappedControllerTask() {
				// Taps in Ruins, Rewarded and Construction each send their own tutorial step.
				// Other states send none, and the base tap task runs in every case.
				switch (controller.Model.State) {
					case BuildingState.Ruins:
						controller.tutorialController.princeHouseRuinsTapped();
						break;
					case BuildingState.Rewarded:
						controller.tutorialController.princeHouseRewardCollected();
						break;
					case BuildingState.Construction:
						controller.tutorialController.princeHouseConstructionTapped();
						break;
				}

				base.OnTappedControllerTask();
			}
		}
	}
}
