/*
 * Shows one achievement row: its kind label, the first reward's icon and amount, level stars, the
 * description and progress, and an Animator trigger for the row's state. Assigning Achievement
 * drives refresh, which reads the user's achievement entries for that kind. The state that refresh
 * works out is read by the tab controller when it sorts rows. While enabled, the row listens for
 * achievement finish events, and when its own achievement finishes it reassigns itself a directory
 * entry chosen from the finished level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityDI;
using UnityEngine.UI;
using Controllers;
using Models;
using UIComponents;
using IoC;
using Events;

namespace UIControllers
{
	public class AchievementUIContrtoller : DependentBehaviour, IPaintableRow
	{
		[Dependency]
		public SpritesLoader SpriteLoader { private get; set; }

		[Dependency]
		public LocalizationController LocalizationController { private get; set; }

		[Dependency]
		public UserController UserController { private get; set; }

		[Dependency]
		public ModelsDirectory ModelsDirectory { private get; set; }

		/// <summary>
		/// Animator trigger ids are hashed once; each refresh fires exactly one of them.
		/// </summary>
		public static int InProgressParam = Animator.StringToHash("In Progress");
		public static int CompleteParam = Animator.StringToHash("Complete");
		public static int ReachedParam = Animator.StringToHash("Reached");

		private Animator animator;
		private AchievementGeneralModel achievementGeneral;

		public LocalizableText KindLabel;

		public Image RewardIcon;

		public Text RewardAmountLabel;

		public RectTransform LevelStarsContainer;

		public StandardProgressbar Progressbar;

		public Text ProgressLabel;

		public Text Description;

		public Button CollectButton;

		public Image Background;
		public Image Delimiter;

		private AchievementUIControllerState _state;

		/// <summary>
		/// Setting the same model again redraws only progress and state; a different model also
		/// redraws kind, reward and stars.
		/// </summary>
		public AchievementGeneralModel Achievement
		{
			set
			{
				buildUp.force();
				// The setter can run before Awake, for example on an instance that is still
				// inactive, so the Animator is fetched here if it is still missing.
				if (animator == null)
					animator = GetComponent<Animator>();
				bool fullRefresh = achievementGeneral != value;
					
				achievementGeneral = value;
				refresh(fullRefresh);
			}
		}

		public Color Color
		{
			set
			{
				Background.color = value;
			}
		}

		public Color DelimiterColor
		{
			set
			{
				Delimiter.color = value;
			}
		}

		protected override void Awake()
		{
			base.Awake();

			animator = GetComponent<Animator>();
		}

		private void refresh(bool fullRefresh)
		{
			if(fullRefresh)
			{
				KindLabel.text = achievementGeneral.AchievementKind;

				var reward = achievementGeneral.Reward[0];
				SpriteLoader.LoadSpriteToImage(ResourcesFactory.getResourceFewKind(reward.Kind), RewardIcon);
				RewardAmountLabel.text = string.Format("x{0}", reward.Amount);

				// Stars are children named "1", "2" and so on; star i+1 shows when i < level - 1,
				// so level 3 shows stars 1 and 2.
				for (int i = 0; i < LevelStarsContainer.childCount; i ++)
				{
					LevelStarsContainer.Find((i + 1).ToString()).gameObject.SetActive(i < achievementGeneral.AchievementLevel - 1);
				}
			}

            List<AchievementModel> achievements;
			// With no entries for this kind the row counts as Reached: every star shows, along
			// with the general model's first target.
			if(
				!UserController.Model.Achiemenets.TryGetValue(achievementGeneral.AchievementKind, out achievements) ||
                achievements.Count == 0)
			{
				Description.text = achievementGeneral.Targets[0].Id;

				animator.SetTrigger(ReachedParam);
				for (int i = 0; i < LevelStarsContainer.childCount; i ++)
				{
					LevelStarsContainer.GetChild(i).gameObject.SetActive(true);
				}

				_state = AchievementUIControllerState.Reached;
			}
			else
			{
				// The user's entry at the same level supplies the progress; with no entry at that
				// level the row is also Reached.
				var achievement = achievements.Find(testedAchievement => testedAchievement.AchievementLevel == achievementGeneral.AchievementLevel);
				if(achievement != null)
				{
					var target = achievement.Targets[0];

					Description.text = target.Id;

					// For example, Count 3 of NeededCount 4 gives 0.75 and the label "3/4";
					// Complete needs Count to equal NeededCount exactly.
					Progressbar.PercentageLeft = (double)target.Count / (double)target.NeededCount;
					ProgressLabel.text = string.Format("{0}/{1}", target.Count, target.NeededCount);
					animator.SetTrigger(target.Count == target.NeededCount ? CompleteParam : InProgressParam);

					_state = target.Count == target.NeededCount ? AchievementUIControllerState.Complete : AchievementUIControllerState.InProgress;
				}
				else
				{
					animator.SetTrigger(ReachedParam);
					_state = AchievementUIControllerState.Reached;
				}
			}
		}

		public AchievementUIControllerState state
		{
			get
			{
				return _state;
			}
		}

		public void collectButtonOnClick()
		{
            // Looks up the user's entry for the current level the same way refresh does and sends
            // it to QuestCompleteRequest.
            var achievements = UserController.Model.Achiemenets[achievementGeneral.AchievementKind];
            var achievement = achievements.Find(testedAchievement => testedAchievement.AchievementLevel == achievementGeneral.AchievementLevel);
			new QuestCompleteRequest().run(achievement);
		}

		private void OnEnable()
		{
			GameEvents.Achievements[QuestsEventType.Finish] += AchievementFinishHandler;
		}

		private void OnDisable()
		{
			GameEvents.Achievements[QuestsEventType.Finish] -= AchievementFinishHandler;
		}

		/// <summary>
		/// Finishing level L selects directory index L, clamped to the last index: with three
		/// entries, level 1 selects index 1 and level 3 clamps to index 2.
		/// </summary>
		private void AchievementFinishHandler(AchievementModel achievement)
		{
			if(achievementGeneral.Id == achievement.Id)
			{
				var achievements = ModelsDirectory.Achievements[achievementGeneral.AchievementKind];
				Achievement = achievements[Mathf.Clamp(achievement.AchievementLevel, 0, achievements.Count - 1)];
			}
		}
	}
}
