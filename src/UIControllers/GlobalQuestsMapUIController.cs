using IoC;

namespace UIControllers
{
	/// <summary>
	/// Map of the global quests: the chips marked complete up to the current quest and the fox
	/// standing on it, shaking the first time the map is opened.
	/// </summary>
	public class GlobalQuestsMapUIController : DialogUIController
	{
		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}

		public void display(bool firstTime)
		{
			base.display();
			foreach (var chip in GetComponentsInChildren<GlobalQuestsMapChipUIController>(true))
			{
				chip.refresh();
			}
			var foxChip = GetComponentInChildren<GlobalQuestsMapFoxChipUIController>();
			foxChip.refresh();
			if (firstTime)
			{
				foxChip.startShake();
			}
		}
	}
}
