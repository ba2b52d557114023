/*
 * Tutorial pre-planting context that registers itself on Awake and closes the focused seedbed's UI
 * once popped, after the base pop handling.
 */
using IoC;

namespace Controllers
{
    public class TutorialSeedbedPrePlantingGestureContext: TutorialSeedbedGestureContext
    {
		
		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}

		public override void OnPopped(GesturesContext popByContext)
		{
			base.OnPopped(popByContext);

			if (FocusedSeedbed != null)
			{
				FocusedSeedbed.popUI();
			}
		}

		protected override void internalHandleController(SeedbedController controller)
		{		
			// Seedbeds in any other state are ignored, so only out-of-crops beds reach the base
			// handling.
			if(controller.Model.State == Models.SeedbedState.OutOfCrops)
				base.internalHandleController(controller);
		}
	}
}
