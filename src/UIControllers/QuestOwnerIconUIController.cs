/*
 * Drives a quest owner's icon button: assigning an owner loads its sprite, shows its
 * quest-and-story count and switches to the done pointer if any quest is complete. The new,
 * counter and done pointers never show together, because each display method hides all of them
 * first. While the object is enabled, quest events update the icon: a change to one of the owner's
 * targets shows progress or completion, and a finished quest refreshes the count or hides the
 * button. A click opens a queued story first, then the reward of a completed quest, and otherwise
 * the owner's quest window.
 */
using Events;
using UnityEngine;
using UnityEngine.UI;
using Controllers;
using Models;
using Lazy;

namespace UIControllers
{
	public class QuestOwnerIconUIController : DependentBehaviour
	{
        /// <summary>
        /// Quest passed to displayNew; hideAllPointers clears it, so it lasts only until the next
        /// pointer change or click.
        /// </summary>
        private QuestModel newQuest = null;
		private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();
		protected SpritesLoader spritesLoader { get { return _spritesLoader.Force; } }

        private LazyDependency<QuestOwnerUIController> _questOwnerUIController = new LazyDependency<QuestOwnerUIController>();
        protected QuestOwnerUIController questOwnerUIController { get { return _questOwnerUIController.Force; } }
        private LazyDependency<QuestRewardUIController> _questRewardUIController = new LazyDependency<QuestRewardUIController>();
        protected QuestRewardUIController questRewardUIController { get { return _questRewardUIController.Force; } }
        private LazyDependency<StoryUIController> _storyUIController = new LazyDependency<StoryUIController>();
        protected StoryUIController storyUIController { get { return _storyUIController.Force; } }
        private QuestOwnerModel questOwner;

		/// <summary>
		/// Unlike the other dependencies, this one is created in Awake rather than at declaration.
		/// </summary>
		private LazyDependency<ModelsDirectory> ModelsDirectory;
        protected Animator animator;
        public Image Icon;
        public Text CounterLabel;
        public Text TargetCounterLabel;
        public Color incompleteTargetCounterColor, completeTargetCounterColor;

		public QuestOwnerButtonPointerView newPointer;
		public QuestOwnerButtonPointerView counterPointer;
		public QuestOwnerButtonPointerView donePointer;
		
		protected override void Awake()
		{
			base.Awake();
			ModelsDirectory = new LazyDependency<ModelsDirectory>();

		}

        public QuestOwnerModel Owner
        {
            get
            {
                return questOwner;
            }
            set
            {
                buildUp.force();
                questOwner = value;
				// The setter needs a non-null owner, since Kind is read right away; the sprite is
				// chosen by the owner's kind.
				spritesLoader.LoadSpriteToImageAsync(questOwner.Kind, Icon, true);
                refreshCounter();
                // Stops at the first complete quest; if none is complete the pointers stay as they
                // were.
                foreach(QuestModel quest in questOwner.Quests.Values)
                {
                    if (quest.IsComplete)
                    {
                        displayDone();
                        break;
                    }
                }
            }
        }

        protected void hideAllPointers()
        {
			newPointer.hide ();
            counterPointer.hide ();
            donePointer.hide ();
            // Because newQuest is cleared here, onClick must read it before calling this and
            // displayNew must set it afterwards.
            newQuest = null;
        }

        public virtual void displayNew(QuestModel newQuest = null)
		{
            hideAllPointers();
            refreshCounter();
            // Assigned only after hideAllPointers, which would otherwise reset it to null.
            this.newQuest = newQuest;
			newPointer.display (new QuestOwnerButtonPointerViewModel(null));
		}

        public virtual void displayDone()
        {
			hideAllPointers();
			donePointer.display (new QuestOwnerButtonPointerViewModel(null));
        }

        public virtual void displayCounter(string questKind, int done, int total)
        {
            hideAllPointers();
            // For example, 3 done of 5 shows "3/5" in the incomplete color, while 5 of 5 or 6 of 5
            // uses the complete color.
            TargetCounterLabel.color = (done < total) ? incompleteTargetCounterColor : completeTargetCounterColor;
            TargetCounterLabel.text = string.Format("{0}/{1}", done, total);
			counterPointer.display (new QuestOwnerButtonPointerViewModel(questKind));
        }

        public virtual void refreshCounter()
        {
            CounterLabel.text = questOwner.QuestAndStoriesCount.ToString();
        }

        public virtual void onClick(string questKind = null)
        {
            // A pending new quest takes priority over the kind passed in.
            if (newQuest != null)
            {
                questKind = newQuest.Id;
            }
            hideAllPointers();
            if(questOwner.StoryQueue.Count > 0)
            {
                // Dequeue consumes the story, so each click shows the next queued story, looked up
                // by its id in the models directory.
                string storyKind = questOwner.StoryQueue.Dequeue();
                storyUIController.display(ModelsDirectory.Force.Quests[storyKind]);
            } else
            {
                // Only the first complete quest's reward is shown, and the return skips the owner
                // window.
                foreach (QuestModel quest in questOwner.Quests.Values)
                {
                    if (quest.IsComplete)
                    {
                        questRewardUIController.display(quest, false);
                        return;
                    }
                }
                questOwnerUIController.display(questOwner, questKind);
            }
        }

		protected virtual void subscribe() {
            GameEvents.Quests[QuestsEventType.Modified] += questModifiedHandler;
            GameEvents.Quests[QuestsEventType.Finish] += questFinishedHandler;
        }

		protected virtual void unsubscribe() {
            GameEvents.Quests[QuestsEventType.Modified] -= questModifiedHandler;
            GameEvents.Quests[QuestsEventType.Finish] -= questFinishedHandler;
        }

        /// <summary>
        /// Handlers are attached only while enabled, so a hidden icon ignores quest events.
        /// </summary>
        void OnEnable() {
			subscribe();
		}

		void OnDisable() {
			unsubscribe();
        }

        public void display()
        {
			gameObject.SetActive(true);
		}

		public void hide()
        {
			gameObject.SetActive(false);
		}

        protected virtual bool shouldRefreshCounter(QuestTargetModel modifiedTarget)
        {

            // Expects the target's quest to be a QuestModel, and compares its owner kind with this
            // icon's owner.
            return (questOwner.Kind == (modifiedTarget.Quest as QuestModel).OwnerKind);
        }

        protected void questModifiedHandler(QuestTargetModel modifiedTarget)
        {
            if (shouldRefreshCounter(modifiedTarget))
            {
                if(modifiedTarget.Quest.IsComplete)
                {
                    displayDone();
                } else
                {
                    // Shows this target's progress, its current count against the needed count.
                    displayCounter(modifiedTarget.Quest.Id, modifiedTarget.Count, modifiedTarget.NeededCount);
                }
            }
        }

        void questFinishedHandler(QuestModel questModel)
        {
            // Once the owner has no quests or stories left, the icon hides itself, and OnDisable
            // then detaches the handlers.
            if(questOwner.QuestAndStoriesCount > 0)
            {
                refreshCounter();
            } else
            {
                hide();
            }
        }

		protected override void OnDestroy()
		{
			base.OnDestroy();

			// Also detaches here, for the case where the object is destroyed.
			unsubscribe ();
		}
    }
}
