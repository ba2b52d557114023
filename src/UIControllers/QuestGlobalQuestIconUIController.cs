/*
 * An icon for global quests. On Awake it registers itself in the IoC container, under
 * nameForIoCContainer when one is set. On click it opens the global quests dialog and hides its
 * pointers. It displays itself again whenever a global quest starts. Through the base subscribe
 * hooks it listens for global quest modifications and refreshes its counter for every modified
 * target.
 */
using System;
using Controllers;
using Events;
using IoC;
using Models;
using UnityDI;

namespace UIControllers
{
	public class QuestGlobalQuestIconUIController : QuestOwnerIconUIController
	{
		public const string copyInQuestOwnerDialogName = "copyInQuestOwnerDialog";
		public String nameForIoCContainer;

		[Dependency]
		public GlobalQuestsUIController GlobalQuestsUIControllet { private get; set; }

		protected override void Awake ()
		{
			base.Awake ();
			this.registerInIoCContainer ();
			// Removed in OnDestroy, so a destroyed icon no longer handles a quest start.
			GameEvents.GlobalQuest [QuestsEventType.Start] += this.questStartHandler;
		}

		private void questStartHandler (GlobalQuestModel questModel)
		{
			this.display ();
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			GameEvents.GlobalQuest [QuestsEventType.Start] -= this.questStartHandler;
		}

		public void registerInIoCContainer ()
		{
			// An empty name registers this icon as the unnamed instance; a name lets several icons
			// be registered side by side.
			if (string.IsNullOrEmpty (nameForIoCContainer)) {
                IoCContainer.RegisterInstance<QuestGlobalQuestIconUIController> (this);
			} else {
                IoCContainer.RegisterInstance<QuestGlobalQuestIconUIController>(this, nameForIoCContainer);
			}
		}

		public void forceActivation ()
		{
			// Switching off and back on makes Unity run OnDisable and then OnEnable again.
			gameObject.SetActive(false);
			gameObject.SetActive(true);
		}
		/// <summary>
		/// The questKind argument is ignored; every click opens the same global quests dialog.
		/// </summary>
		public override void onClick (String questKind = null)
		{
			GlobalQuestsUIControllet.display ();
			this.hideAllPointers();
		}

		protected override void subscribe ()
		{
			GameEvents.GlobalQuest [QuestsEventType.Modified] += this.questModifiedHandler;
		}

		protected override void unsubscribe()
		{
			GameEvents.GlobalQuest [QuestsEventType.Modified] -= this.questModifiedHandler;
		}

		protected override bool shouldRefreshCounter(QuestTargetModel modifiedTarget)
		{
			// Any modified target refreshes the counter, with no filtering by target.
			return true;
		}
	}
}
