/*
 * Keeps one icon per quest owner as children of this object, reusing an icon whose owner kind
 * matches and otherwise creating one from the prototype; clean removes them all.
 */
using Controllers;

using UnityEngine;
using Utils;

namespace UIControllers
{
	public class QuestOwnersListUIController : DependentBehaviour
	{
		private Lazy.LazyDependency<UserController> _userController = new Lazy.LazyDependency<UserController>(true);
		protected UserController userController { get { return _userController.Force; } }

		public	QuestOwnerIconUIController	OwnerIconPrototype;					// ProtoypeObject

		protected override void Awake () {
			base.Awake();

			IoC.IoCContainer.RegisterInstance <QuestOwnersListUIController>(this);
		}

		public QuestOwnerIconUIController getIconByOwner (Models.QuestOwnerModel questOwner) {
			// Searches inactive icons too and skips icons that have no owner set.
			QuestOwnerIconUIController ownerIcon = System.Array.Find(
				GetComponentsInChildren < QuestOwnerIconUIController >(true),
				(QuestOwnerIconUIController questOwnerIconUIController) => { return questOwnerIconUIController.Owner != null && questOwnerIconUIController.Owner.Kind == questOwner.Kind; }
			);
			
			// A new icon is parented without keeping its world position and then given its owner.
			if (ownerIcon == null) {
				ownerIcon = GameObject.Instantiate < QuestOwnerIconUIController >(this.OwnerIconPrototype);
				ownerIcon.transform.SetParent(this.transform, false);
				ownerIcon.Owner = questOwner;
			}
			
			return ownerIcon;
		}

		public QuestOwnerIconUIController getIconByOwner (string ownerKind) {
			// Forces dependency build-up first so userController can resolve the owner by kind.
			this.buildUp.force();

			return this.getIconByOwner(this.userController.Model.getQuestOwnerByKind(ownerKind));
		}

		public void clean () {
			this.removeAllChilds();
		}
	}
}
