/*
 * Tutorial harvest context that registers itself on Awake; once the camera focuses a seedbed it
 * runs that seedbed's focus handler and reports the opened harvest UI.
 */
using UnityDI;
using IoC;

namespace Controllers
{

	public class TutorialSeedbedHarvestGestureContext: TutorialSeedbedGestureContext
	{
		[Dependency]
		public TutorialController TutorialController { private get; set; }

		protected override void Awake()
		{
			base.Awake();
			IoC.IoCContainer.RegisterInstance(this);
		}

		protected override void HandleCameraFocused()
		{
			if (FocusedSeedbed == null)
				return;

			FocusedSeedbed.Interactor.OnFocused();
			
			TutorialController.seedbedHarvestUIOpened();
		}
	}
}
