/*
 * A queued story dialog: each QuestGeneralModel in turn shows its owner's avatar and story.
 * Hiding, through storyRead or otherwise, shows the next queued story and sends a read request.
 */
using UnityEngine;
using UnityEngine.UI;

using Controllers;


namespace UIControllers
{
	public class StoryUIControllerException : System.Exception
	{
		public StoryUIControllerException (string message) : base(message)
		{}
	}

	public class StoryUIController : QueueableDialogUIController < Models.QuestGeneralModel >
	{
		private Models.QuestGeneralModel questGeneralModel;

		[UnityDI.Dependency]
		public	SpritesLoader				SpriteLoader			{ private get; set; }
		[UnityDI.Dependency]
		public  QuestOwnerUIController		QuestOwnerUIController	{ private get; set; }
		public	Image						OwnerAvatar;
		public	Text						StoryLabel;


		protected override void Awake () {
			base.Awake();
			
			IoC.IoCContainer.RegisterInstance <StoryUIController>(this);
		}
		
		public override void display () {
			// Stories must arrive through display(data) so that they can be queued.
			throw new StoryUIControllerException("Use void display(QuestGeneralModel questGeneralModel) instead");
		}

		protected override void turnComes (Models.QuestGeneralModel questGeneralModel) {
			// The base shows the dialog first, and the model is stored afterwards for hide.
			base.turnComes(questGeneralModel);

			this.questGeneralModel = questGeneralModel;

			this.SpriteLoader.LoadSpriteToImageAsync(questGeneralModel.OwnerKind + "_avatar", this.OwnerAvatar);
			this.StoryLabel.text = questGeneralModel.Story;
		}

		public void storyRead () {
			hide();
		}

		public override void hide ()
		{
			base.hide ();
			// A read request is sent only for a stored model with a non-null Id.
			if (this.questGeneralModel != null && this.questGeneralModel.Id != null) {
				new StoryReadRequest().run(this.questGeneralModel);
			}
		}

	}
}
