/*
 * Registers this default seedbed planting context under both its own type and the base
 * SeedbedPlantingGestureContext type.
 */
using Models;

namespace Controllers
{
	public class DefaultSeedbedPlantingGestureContext : SeedbedPlantingGestureContext
	{
		protected override void registerInstance()
		{
			IoC.IoCContainer.RegisterInstance<DefaultSeedbedPlantingGestureContext>(this);
			IoC.IoCContainer.RegisterInstance<SeedbedPlantingGestureContext>(this);
		}
	}
}
