/*
 * Shows a rose building whose plant has one child stage per quest-owner level. On start and on
 * planting, the stage follows the building state. Ruins hide the plant animator and show stage 0,
 * and any other state shows the level of the "qo_rose" quest owner, or 1 if the user has no entry
 * for it. While enabled, the controller listens for quest-owner level-ups and shows the new stage
 * with the level-up trigger. The nested interactor opens the quest panel on focus and sends some
 * taps to the tutorial instead of the base handling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Models;
using Prefabs;
using Utils;
using UIControllers;
using Lazy;
using IoC;
using Events;

namespace Controllers {
	public class RoseController : BuildingController {
		public static string OwnerKind = "qo_rose";

		public static int LevelParam = Animator.StringToHash("Level");
		public static int LevelupParam = Animator.StringToHash("Levelup");
		public static int RefreshParam = Animator.StringToHash("Refresh");

		public Animator plantAnimator;

		protected override void Awake() {
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}

		protected override IObjectInteractor createDefaultInteractor() {
			return new RoseInteractor(this);
		}

		protected override void Start() {
			base.Start();
			updateDependingOnState();
		}

		void OnEnable() {
			GameEvents.Quests[QuestsEventType.OwnerLevelup] += gameEvents_questsOwnerLevelupHandler;
		}

		void OnDisable() {
			GameEvents.Quests[QuestsEventType.OwnerLevelup] -= gameEvents_questsOwnerLevelupHandler;
		}

		private void gameEvents_questsOwnerLevelupHandler(QuestOwnerLevelup questOwnerLevelup) {
			// Level-ups of quest owners of any other kind are ignored.
			if (questOwnerLevelup.kind == OwnerKind) {
				activateStage(questOwnerLevelup.level, levelup: true);
			}
		}

		/// <summary>
		/// Overridden with an empty body, so the base view initialization is not run for the rose.
		/// </summary>
		protected override void initializeView() {
		}

		private void resetStage() {
			// Every child tagged "Rose Stage" is hidden, including the one about to be shown
			// again, so at most one stage is left visible.
			Array.ForEach(this.findChildrenWithTag("Rose Stage"), roseStage => roseStage.gameObject.SetActive(false));
		}

		public void activateStage(int stage, bool levelup) {
			resetStage();

			// The stage child is found by tag and by its name as the stage number, so stage 3
			// looks for a child named "3". If none matches, all stages stay hidden, but the
			// animator still gets the level and trigger.
			Transform roseStage = this.findChildWithTag<Transform>("Rose Stage", stage.ToString(), true);
			plantAnimator.SetInteger(LevelParam, stage);
			// A level-up fires Levelup and a plain activation fires Refresh, so the animator
			// transitions must follow this mapping.
			plantAnimator.SetTrigger(levelup ? LevelupParam : RefreshParam);
			if (roseStage != null) {
				roseStage.gameObject.SetActive(true);
			}
		}

		protected override void updateDependingOnState() {
			switch (Model.State) {
				case BuildingState.Ruins:
					plantAnimator.gameObject.SetActive(false);
					activateStage(0, levelup: false);
					break;
				default:
					plantAnimator.gameObject.SetActive(true);
					int level = 1;
					// A missing "qo_rose" entry throws KeyNotFoundException. That exception is
					// swallowed, leaving the default level of 1.
					try {
						level = userController.Model.QuestOwners[OwnerKind].Level;
					} catch (KeyNotFoundException) {}
					
					activateStage(level, levelup: false);
					break;
			}
		}

		public void planted() {
			// Moving to Idle makes the next refresh show the plant animator and the user's current
			// level.
			Model.State = BuildingState.Idle;
			updateDependingOnState();
		}

		/// <summary>
		/// The screen rectangle comes from the mesh of the first child tagged "Object Bounds".
		/// </summary>
		public override Rect ScreenRect {get{return getMeshScreenRect(this.findFirstChildWithTag<MeshFilter>("Object Bounds"));}}

		public class RoseInteractor : BuildingInteractor<RoseController> {
			private LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
			protected UserController userController {get{return _userController.Force;}}

			private LazyDependency<QuestOwnerUIController> _questOwnerUIController = new LazyDependency<QuestOwnerUIController>();
			protected QuestOwnerUIController questOwnerUIController {get{return _questOwnerUIController.Force;}}

			private LazyDependency<TutorialController> _tutorialController = new LazyDependency<TutorialController>();
			protected TutorialController tutorialController {get{return _tutorialController.Force;}}

			public RoseInteractor(RoseController controller) : base(controller) {
			}

			public override void OnFocused() {
				base.OnFocused();
				questOwnerUIController.display(RoseController.OwnerKind);
            }

			protected override void OnTappedControllerTask() {
                switch (controller.Model.State) {
                    case BuildingState.Ruins:
                        tutorialController.notPlantedRoseTapped();
                        break;
                    case BuildingState.Idle:
                        // In these two tutorial stages, a tap on the idle rose goes only to the
                        // tutorial and skips the base tap handling.
                        if (userController.Model.Stage == "a_rose_planted" || 
                            userController.Model.Stage == "a_buble_look_wand_tap") {
                            tutorialController.plantedRoseTapped();
                        } else {
                            base.OnTappedControllerTask();
                        }
                        break;
                    default:
                        base.OnTappedControllerTask();
                        break;
                }
			}

            /// <summary>
            /// The rose is focusable only when the model has no stardust value and the rose quest
            /// owner has at least one quest.
            /// </summary>
            public override bool Focusable {
                get { 
                    return 
                        !controller.Model.Stardust.HasValue &&
                        userController.Model.getQuestOwnerByKind(RoseController.OwnerKind).Quests.Count > 0; 
                }
            }
		}
	}
}
