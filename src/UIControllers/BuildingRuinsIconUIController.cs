using Controllers;

namespace UIControllers
{
	/// <summary>
	/// Icon over a building in ruins; a tap is passed to the building's interactor.
	/// </summary>
	public class BuildingRuinsIconUIController : GenericIconUIController<BuildingController>
	{
		public void tapped()
		{
			ObjectController.Interactor.OnTapped();
		}
	}
}
