using IoC;

namespace UIControllers
{
	/// <summary>
	/// All building UI controllers, with the icon over a building in ruins.
	/// Added on the game root object.
	/// </summary>
	public class BuildingUIControllersBank : ProducerUIControllersBank
	{
		public AbstractObjectUIController RuinsIcon;

		/// <summary>
		/// Registered so other code can resolve this bank by type.
		/// </summary>
		void Awake()
		{
			IoCContainer.RegisterInstance<BuildingUIControllersBank>(this);
		}
	}
}
