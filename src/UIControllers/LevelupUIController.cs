using IoC;
using Models;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace UIControllers
{
	/// <summary>
	/// Congratulates the player on a new level and shows its bonus; level-ups that come while it
	/// is open wait their turn.
	/// </summary>
	public class LevelupUIController : QueueableDialogUIController<LevelModel>
	{
		public Text LevelLabel;
		public RectTransform BonusContainer;
		public ResourceRendererUIController BonusPrototype;

		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}

		protected override void turnComes(LevelModel level)
		{
			base.turnComes(level);
			LevelLabel.text = level.Level.ToString();
			BonusContainer.removeAllChilds();
			foreach (IResource bonus in level.Bonus)
			{
				ResourceRendererUIController renderer = Instantiate(BonusPrototype);
				renderer.transform.SetParent(BonusContainer, false);
				renderer.Resource = bonus;
			}
		}
	}
}
