/*
 * Shows the user's current global quest: its description and one target row per quest target. The
 * rows are rebuilt from a prototype each time the dialog is displayed.
 */
using IoC;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace UIControllers
{
	/// <summary>
	/// Dialog of the current global quest.
	/// </summary>
	public class GlobalQuestsUIController : DialogUIController
	{
		private Lazy.LazyDependency<Controllers.UserController> _userController = new Lazy.LazyDependency<Controllers.UserController>();
		protected Controllers.UserController userController { get { return _userController.Force; } }

		public Text                    DescriptionLabel;
		public QuestTargetUIController QuestTargetPrototype;
		public Transform               Targets;

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}

		public override void display()
		{
			base.display();

			Models.GlobalQuestModel quest = userController.Model.GlobalQuest;
			DescriptionLabel.text = quest.GlobalDescription;

			// Old target rows are removed first, so displaying the dialog again does not pile up
			// rows from an earlier display.
			Targets.removeAllChilds<QuestTargetUIController>();
			foreach (Models.QuestTargetModel questTarget in quest.Targets)
			{
				QuestTargetUIController target = GameObject.Instantiate<QuestTargetUIController>(QuestTargetPrototype);
				target.Target = questTarget;
				// Passing false keeps the prototype's local layout instead of its world position
				// under the new parent.
				target.transform.SetParent(Targets, false);
			}
		}
	}
}
