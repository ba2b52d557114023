/*
 * Tutorial planting context that registers this subclass in the container and, after the base pop
 * handling, tells the tutorial that planting is done.
 */
using UnityDI;
using IoC;

namespace Controllers
{
	public class TutorialSeedbedPlantingGestureContext : SeedbedPlantingGestureContext
	{
		[Dependency]
		public TutorialController TutorialController { private get; set; }

		protected override void registerInstance()
		{
			IoCContainer.RegisterInstance(this);
		}

		public override void OnPopped(GesturesContext popByContext)
		{
			base.OnPopped(popByContext);

			TutorialController.seedbedsPlantingDone();
		}
	}
}
