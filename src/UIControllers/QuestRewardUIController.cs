/*
 * Shows the reward dialog for a completed quest: owner avatar and level, quest icon, and one item
 * per reward resource. display resets the owner bar to 0; when an animator state with
 * QuestRewardFillBehaviour is entered, StartFillProgressBar animates the bar up and then sets
 * Progress Filled. Closing sends the completion request unless the quest was force-completed.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

using Controllers;
using System.Collections;

namespace UIControllers
{
	public class QuestRewardUIControllerException : System.Exception
	{
		public QuestRewardUIControllerException (string message) : base(message)
		{}
	}

	public class QuestRewardUIController : DialogUIController
	{
		public static int		MaxProgressReachedParam = Animator.StringToHash ("Max Progress Reached");
		public static int		ProgressFilledParam = Animator.StringToHash ("Progress Filled");

		public float			ProgressFillSpeed		= 0.8f;

		/// <summary>
		/// True when the quest was already completed by a force request, so hide skips the normal
		/// completion request.
		/// </summary>
		bool					forcedComplete;

		private Animator		animator;
		private Models.QuestModel    quest;
		private Models.QuestOwnerModel questOwner;

		private Lazy.LazyDependency<SpritesLoader>  _spritesLoader = new Lazy.LazyDependency<SpritesLoader>();
		private Lazy.LazyDependency<UserController> _userController = new Lazy.LazyDependency<UserController>(true);
		public Image					OwnerAvatar;
   		public Image					QuestIcon;
		public RectTransform			Reward;				// PlaceHolder
		public Text						OwnerKindLabel;
		public Text						OwnerLevelLabel;
		public Image					OwnerProgressbar;
		protected SpritesLoader			spritesLoader		{ get { return _spritesLoader.Force; } }
		[SerializeField]
		public QuestRewardItemUIController	RewardItemPrototype;			// ProtoypeObject
		protected UserController		userController		{ get { return _userController.Force; } }
		
		protected override void Awake () {
			base.Awake();
			
			IoC.IoCContainer.RegisterInstance <QuestRewardUIController>(this);

			this.animator			= this.GetComponent < Animator >();
		}
		
		public override void display () {
			throw new QuestRewardUIControllerException("Use void display(QuestModel quest) instead");
		}
		
		public void display (Models.QuestModel quest, bool forcedComplete = false) {
			base.display();

			this.forcedComplete = forcedComplete;

			this.quest = quest;

			// The dictionary indexer throws if the model has no owner of the quest's OwnerKind.
			this.questOwner = userController.Model.QuestOwners[quest.OwnerKind];

			this.spritesLoader.LoadSpriteToImageAsync(quest.OwnerKind + "_avatar", OwnerAvatar);

			this.spritesLoader.LoadSpriteToImageAsync(quest.Icon, QuestIcon);
			
			this.Reward.removeAllChilds();

			foreach (Models.IResource testedResource in this.quest.Reward) {
				QuestRewardItemUIController questRewardIcon = GameObject.Instantiate < QuestRewardItemUIController >(this.RewardItemPrototype);
				questRewardIcon.Resource = testedResource;
				questRewardIcon.transform.SetParent(this.Reward, false);
			}

			this.OwnerKindLabel.text = this.questOwner.Kind;
			this.OwnerLevelLabel.text = this.questOwner.Level.ToString();
			this.OwnerProgressbar.fillAmount = 0;

			this.animator.SetBool(MaxProgressReachedParam, questOwner.MaxProgressReached);
		}

		private float getFillAmount () {
			// Uses the same mapping as the owner dialog's bar: progress through the level scaled
			// into 0.13–0.90.
			return (0.77f * (this.questOwner.Experience - this.questOwner.CurrentLevelExperience) / (this.questOwner.NextLevelExperience - this.questOwner.CurrentLevelExperience)) + 0.13f;
		}

		public void StartFillProgressBar ()
		{
			StartCoroutine(FillCor());
		}

		IEnumerator FillCor ()
		{
			float cur = 0.13f;
			float target = getFillAmount ();
			// Each frame adds target · speed · deltaTime, so the fill takes about (target − 0.13)
			// / (target · 0.8) seconds, and a target of 0.515 takes about 0.93 s. The last step
			// can pass the target slightly, and a target at or below 0.13 goes straight to the
			// flag.
			while (cur < target) {
				cur += target * ProgressFillSpeed * Time.deltaTime;
				OwnerProgressbar.fillAmount = cur;
				yield return null;
			}
			animator.SetBool(ProgressFilledParam, true);
		}
		
		public void collectReward () {
			hide();
		}

		public override void hide ()
		{
			// The completion request is sent on every non-forced hide, including one made through
			// collectReward.
			if (!forcedComplete) {
				new QuestCompleteRequest ().run (this.quest);
			}
			base.hide ();
		}

		public void setForcedComplete (bool value)
		{
			this.forcedComplete = value;
		}
	}
}
