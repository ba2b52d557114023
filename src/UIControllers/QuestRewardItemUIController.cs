/*
 * Shows one reward resource as its icon and a plus-prefixed amount such as +5; assigning Resource
 * forces dependency build-up so SpriteLoader is set first.
 */
using UnityEngine;
using UnityEngine.UI;

using Controllers;
using Models;

namespace UIControllers
{
	public class QuestRewardItemUIController : DependentBehaviour
	{
		public Image							Icon;
		public Text							 	NumberLabel;

		[UnityDI.Dependency]
		public SpritesLoader					SpriteLoader	{ private get; set; }

		public Models.IResource					Resource {
			set {
				this.buildUp.force();
				this.SpriteLoader.LoadSpriteToImageAsync(ResourcesFactory.getResourceFewKind(value.Kind), this.Icon);
				this.NumberLabel.text = "+" + value.Amount;
			}
		}
	}
}
