/*
 * A level-up dialog for a quest owner, showing the owner's avatar, new level and one reward item
 * for each level reward resource. It registers itself in the IoC container on Awake. The
 * parameterless display always throws, so callers must pass the owner.
 */
using System;
using IoC;
using Models;
using UnityDI;
using Events;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Controllers;

namespace UIControllers
{
	public class QuestOwnerLevelupUIControllerException : Exception
	{
		public QuestOwnerLevelupUIControllerException(string message) : base(message) 
		{}
	}

	public class QuestOwnerLevelupUIController : DialogUIController
	{
		public Text LevelLabel;
		public Image Avatar;
		public RectTransform RewardContainer;
		public QuestRewardItemUIController RewardItemPrototype;

		[Dependency]
		public SpritesLoader SpriteLoader { private get; set; }

		protected override void Awake()
		{
			base.Awake();
            IoCContainer.RegisterInstance<QuestOwnerLevelupUIController>(this);
		}

		public override void display()
		{
			throw new QuestOwnerLevelupUIControllerException("Use void display(QuestOwnerModel questOwner) instead");
		}

		public void display (QuestOwnerModel questOwner)
        {
			// Calls the base display directly, bypassing the throwing override, to open the
			// dialog.
			base.display();

            // The avatar sprite key is the owner kind plus _avatar.
            SpriteLoader.LoadSpriteToImageAsync(questOwner.Kind + "_avatar", Avatar, true);
            LevelLabel.text = questOwner.Level.ToString();

			// Items from an earlier level-up are cleared so rewards don't pile up.
			RewardContainer.removeAllChilds();
			foreach (IResource resource in questOwner.LevelReward)
			{
				QuestRewardItemUIController item = UnityEngine.Object.Instantiate(RewardItemPrototype);
				item.Resource = resource;
				// Passing false keeps the prototype's local layout inside the container.
				item.transform.SetParent(RewardContainer, false);
			}
		}
	}
}
