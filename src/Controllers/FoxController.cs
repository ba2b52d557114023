/*
 * Shows or hides the fox in response to quest events for owner kind "qo_fox", and places it beside
 * the fox den whenever it appears. Story and start events for that owner make it appear. A finish
 * event hides it only once the owner has no quests or stories left, and toggle applies the same
 * count check on demand. Awake registers the instance in the IoC container.
 */
using UnityEngine;
using Controllers;
using Models;
using Lazy;
using Events;
using IoC;

namespace Controllers
{
	public class FoxController : CharacterController
	{
		public static string QuestOwnerKind = "qo_fox";

		private LazyDependency<FoxDenController> _foxDenController = new LazyDependency<FoxDenController>(true);
		protected FoxDenController foxDenController{
			get{
				return _foxDenController.Force;
			}
		}

		private LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);
		protected UserController userController{
			get{
				return _userController.Force;
			}
		}

		private LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>(true);
		protected ModelsDirectory modelsDirectory{
			get{
				return _modelsDirectory.Force;
			}
		}

		protected override void Awake(){
			base.Awake();
			IoCContainer.RegisterInstance<FoxController>(this);
		}

		private void OnEnable(){
			GameEvents.Quests[QuestsEventType.Story] += questStoryHandler;
			GameEvents.Quests[QuestsEventType.Start] += questStartHandler;
			GameEvents.Quests[QuestsEventType.Finish] += questFinishHandler;
		}

		private void questStoryHandler(string questId){
			// Story events carry only the quest id, so the owner kind is looked up in the models
			// directory.
			if(modelsDirectory.Quests[questId].OwnerKind == QuestOwnerKind){
				appear();
			}
		}

		private void questStartHandler(QuestModel questModel){
			if(questModel.OwnerKind == QuestOwnerKind){
				appear();
			}
		}

		private void questFinishHandler(QuestModel questModel){
			if(questModel.OwnerKind == QuestOwnerKind){
				QuestOwnerModel questOwnerModel = userController.Model.getQuestOwnerByKind(questModel.OwnerKind);
				if(questOwnerModel.QuestAndStoriesCount == 0){
					disappear();
				}
			}
		}

		public void toggle(){
			if(userController.Model.getQuestOwnerByKind(QuestOwnerKind).QuestAndStoriesCount > 0){
				appear();
			}else{
				disappear();
			}
		}

		public void align(){
			if(gameObject.activeSelf){
				Position foxDenPosition = foxDenController.Model.Position;
				Size foxDenSize = foxDenController.Model.Size;
				// Puts the fox on the den's last column, one row up: a den at (10, 4) with size 3
				// places it at (12, 5), in the den's location.
				place(new Position(foxDenPosition.X + foxDenSize.X - 1, foxDenPosition.Y + 1, foxDenPosition.Location));
			}
		}

		public void appear(){
			gameObject.SetActive(true);
			align();
		}

		public void disappear(){
			gameObject.SetActive(false);
		}
	}
}
