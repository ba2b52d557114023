/*
 * Shows one quest owner's dialog: name, avatar, level, experience bar, a button per quest, and the
 * targets of the selected quest. display stores the owner and wanted quest, and actuallyDisplayed
 * later rebuilds the buttons and selects a quest through questTapped, which also rebuilds the
 * targets and scrolls to the button. The last selected quest of each owner is remembered for later
 * openings, and inflateNextQuestIcon steps through the buttons one call at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace UIControllers
{
	public class QuestOwnerUIController : PlanetViewDialogUIController
	{
		public static int InflatedParam            = Animator.StringToHash ("Inflated");
		public static int InflateNextQuestButtonParam = Animator.StringToHash ("Inflate Next Quest Button");
		private Lazy.LazyDependency<Controllers.UserController> _userController = new Lazy.LazyDependency<Controllers.UserController>(true);
		protected Controllers.UserController userController { get { return _userController.Force; } }
		private Lazy.LazyDependency<Controllers.SpritesLoader> _spritesLoader = new Lazy.LazyDependency<Controllers.SpritesLoader>();
		protected Controllers.SpritesLoader spritesLoader { get { return _spritesLoader.Force; } }

		private Models.QuestOwnerModel questOwner;
		private string                 questKind;
		private Animator               animator;
		private QuestButtonUIController selectedQuestButton;
		/// <summary>
		/// Starts at −1 so the first increment in inflateNextQuestIcon lands on button 0.
		/// </summary>
		private int                     inflatingQuestButtonIndex;

		/// <summary>
		/// Maps owner kind to the Id of the quest last selected for it; built in Awake and kept
		/// across displays.
		/// </summary>
		private System.Collections.Generic.Dictionary <string, string> OwnerKindSelectedQuestMap;
		public Text                     KindLabel;
		public Transform                StoryBalloon;
		public Text                     StoryLabel;
		public Text						LevelLabel;
		public Image					Avatar;
		public Image					LevelIcon;
		public Image					Progressbar;
		[SerializeField]
		public QuestButtonUIController  QuestButtonPrototype;                      // ProtoypeObject
		public QuestTargetUIController  QuestTargetPrototype;                     // ProtoypeObject
		public Transform                Quests;
		public Transform                Targets;
		public ResourceRendererUIController ForceCompletePrice;
		public RectTransform            ForceComplete;
		public Image                    MaxLabel;
		public Text                     OwnerDescroption;
		public QuestGlobalQuestIconUIController questGlobalQuestIconUIController;

		private Coroutine scrollToSelectedQuestButtonCoroutine = null;
		public ScrollRect  questButtonsScrollRect;
		private Lazy.LazyDependency<QuestRewardUIController> _questRewardUIController = new Lazy.LazyDependency<QuestRewardUIController>();
		protected QuestRewardUIController questRewardUIController { get { return _questRewardUIController.Force; } }

		protected override void Awake () {
			this.questGlobalQuestIconUIController.forceActivation();

			base.Awake ();

			IoC.IoCContainer.RegisterInstance <QuestOwnerUIController>(this);

			this.animator = this.GetComponent < Animator >();
            this.OwnerKindSelectedQuestMap = new System.Collections.Generic.Dictionary <string, string>();
        }

		public override void display () {
			// The parameterless form is refused because actuallyDisplayed needs questOwner set
			// first.
			throw new QuestOwnerUIControllerException("Use void display(QuestOwnerModel questOwner) instead");
		}

		public void display (string ownerKind, string questKind = null) {
			display(this.userController.Model.getQuestOwnerByKind(ownerKind), questKind);
		}

		public void display (Models.QuestOwnerModel questOwner, string questKind = null) {
			this.questOwner  = questOwner;
			this.questKind   = questKind;

			// questOwner and questKind must be set before this call, since actuallyDisplayed reads
			// them.
			base.display();
		}

		protected override void actuallyDisplayed () {
			base.actuallyDisplayed ();

			this.KindLabel.text = this.questOwner.Kind;
			this.spritesLoader.LoadSpriteToImageAsync(this.questOwner.Kind + "_avatar", this.Avatar);
			this.spritesLoader.LoadSpriteToImageAsync(this.questOwner.LevelIcon, this.LevelIcon);
			// Hides the level number only for the qt_get_friend icon.
			this.LevelLabel.gameObject.SetActive(this.questOwner.LevelIcon != "qt_get_friend");
			this.LevelLabel.text = this.questOwner.Level.ToString();

			this.Quests.removeAllChilds <QuestButtonUIController>();

			foreach (Models.QuestModel testItemQuest in this.questOwner.Quests.Values) {
				QuestButtonUIController newQuestButton = GameObject.Instantiate <QuestButtonUIController>(this.QuestButtonPrototype);
				newQuestButton.Quest = testItemQuest;
				newQuestButton.transform.SetParent(this.Quests, false);
			}

			if (string.IsNullOrEmpty(this.questKind)) {
				// With no explicit quest, falls back to the one remembered for this owner;
				// TryGetValue leaves questKind null when none is stored.
				this.OwnerKindSelectedQuestMap.TryGetValue(this.questOwner.Kind, out this.questKind);
			}

			QuestButtonUIController[] questButtons = this.Quests.GetComponentsInChildren < QuestButtonUIController >();
			QuestButtonUIController   questButton  = System.Array.Find(questButtons, (QuestButtonUIController testedButton) => { return testedButton.Quest.Id == this.questKind; });

			if (questButton == null) {
				// When nothing matches, the first button is selected, so the owner needs at least
				// one quest.
				questButton = questButtons[0];
			}

			this.questTapped(questButton);
			this.resetInflatingQuestButtonIndex();

			// Maps progress within the level into 0.13–0.90 of the bar: Experience 150 between
			// level bounds 100 and 200 gives 0.77 · 50 / 100 + 0.13 = 0.515.
			this.Progressbar.fillAmount = (0.77f * (this.questOwner.Experience - this.questOwner.CurrentLevelExperience) / (this.questOwner.NextLevelExperience - this.questOwner.CurrentLevelExperience)) + 0.13f;

			this.MaxLabel.gameObject.SetActive(this.questOwner.MaxProgressReached);

			StartCoroutine(setQuestButtonsScrollEnabled());
		}

		private void resetInflatingQuestButtonIndex () {
			this.inflatingQuestButtonIndex = -1;
		}

		public override void OnForeground () {
			base.OnForeground();

			// Returning to the foreground restarts the inflate sequence from the first button.
			this.resetInflatingQuestButtonIndex();
		}

		/// <summary>
		/// Waits one frame so layout sizes are current, then allows vertical scrolling only if the
		/// content is taller than the viewport.
		/// </summary>
		private System.Collections.IEnumerator setQuestButtonsScrollEnabled () {
			yield return null;
			this.questButtonsScrollRect.vertical = this.questButtonsScrollRect.content.rect.height > (this.questButtonsScrollRect.transform as RectTransform).rect.height;
		}

		private System.Collections.IEnumerator scrollToSelectedQuestButton () {
			yield return null;

			float scrollHeight = (this.questButtonsScrollRect.transform as RectTransform).rect.height;
			float contentHeight = (this.questButtonsScrollRect.content.transform as RectTransform).rect.height;
			float heightDiff = contentHeight - scrollHeight;
			float buttonPos = Mathf.Abs((this.selectedQuestButton.transform as RectTransform).anchoredPosition.y);
			// Divides the button offset by the scrollable overflow and flips it, because 1 is the
			// top: content 1000, viewport 400 and a button at −300 give 1 − 300/600 = 0.5.
			Vector2 scrollNormalizedPos = new Vector2(0, 1 - Mathf.Clamp01(buttonPos / heightDiff));

			// Eases toward the target by a deltaTime · 5 fraction per frame until within 0.01,
			// then snaps and clears the handle so questTapped knows nothing is running.
			while (Mathf.Abs(this.questButtonsScrollRect.normalizedPosition.y - scrollNormalizedPos.y) > 0.01f) {
				this.questButtonsScrollRect.normalizedPosition = new Vector2(0, Mathf.Lerp(
					this.questButtonsScrollRect.normalizedPosition.y,
					scrollNormalizedPos.y, Time.deltaTime * 5)
				);
				yield return null;
			}

			this.questButtonsScrollRect.normalizedPosition = scrollNormalizedPos;

			this.scrollToSelectedQuestButtonCoroutine = null;
		}

		public void questTapped (QuestButtonUIController tappedQuestButton) {
			// The previous button is re-enabled and the new one disabled, so the selected quest
			// cannot be tapped again.
			if (this.selectedQuestButton != null) {
				this.selectedQuestButton.GetComponentInChildren <Button>().interactable = true;
			}

			this.selectedQuestButton = tappedQuestButton;
			this.selectedQuestButton.GetComponentInChildren <Button>().interactable = false;

            // Remembers the choice under the quest's own owner kind for the next opening.
            this.OwnerKindSelectedQuestMap[this.selectedQuestButton.Quest.OwnerKind] = this.selectedQuestButton.Quest.Id;

            this.Targets.removeAllChilds <QuestTargetUIController>();

			Models.QuestModel                 Quest   = this.selectedQuestButton.Quest;
			System.Collections.Generic.List <Models.QuestTargetModel> Targets = Quest.Targets;
			QuestTargetUIController           target  = null;

			for (int i = 0; i < Targets.Count; ++ i) {
				target = GameObject.Instantiate <QuestTargetUIController>(this.QuestTargetPrototype);
				target.Target = Targets[i];
				target.transform.SetParent(this.Targets, false);
			}

			// Hides the delimiter after the last target, which requires the quest to have at least
			// one target.
			target.Delimiter.gameObject.SetActive(false);

			if (string.IsNullOrEmpty(Quest.Story)) {
				this.StoryBalloon.gameObject.SetActive(false);
			} else {
				this.StoryBalloon.gameObject.SetActive(true);
				this.StoryLabel.text = Quest.Story;
			}
			// The force-complete panel appears only when the quest has a price for it.
			this.ForceComplete.gameObject.SetActive(Quest.ForceCompletePrice != null);
			if (Quest.ForceCompletePrice != null) {
				this.ForceCompletePrice.Resource = Quest.ForceCompletePrice;
			}
            this.OwnerDescroption.gameObject.SetActive(Quest.OwnerDescription != null);
            this.OwnerDescroption.text = Quest.OwnerDescription;

			// Stops any scroll still running so two coroutines do not both drive
			// normalizedPosition.
			if (this.scrollToSelectedQuestButtonCoroutine != null) {
				StopCoroutine(this.scrollToSelectedQuestButtonCoroutine);
			}

			this.scrollToSelectedQuestButtonCoroutine = StartCoroutine(scrollToSelectedQuestButton());
		}

		/// <summary>
		/// Charges the price and sends the force-complete request, then opens the reward dialog
		/// with forcedComplete true so its hide does not also send a normal completion request.
		/// </summary>
		public void forceCompleteQuest () {
			Models.QuestModel Quest = this.selectedQuestButton.Quest;
			this.userController.charge(Quest.ForceCompletePrice);
			new QuestCompleteForceRequest().run(this.selectedQuestButton.Quest);

			hide();
			this.questRewardUIController.display(Quest, true);
		}

		public void inflateNextQuestIcon () {
			QuestButtonUIController[] questButtons = this.Quests.GetComponentsInChildren < QuestButtonUIController >();

			// Each call inflates the next button; with three buttons, calls one to three inflate
			// buttons 0 to 2 and the fourth sets the Inflated trigger.
			if (++ this.inflatingQuestButtonIndex < questButtons.Length) {
				QuestButtonUIController questButton = questButtons[this.inflatingQuestButtonIndex];

				questButton.inflate();
			} else {
				this.animator.SetTrigger(InflatedParam);
			}
		}
	}
}
