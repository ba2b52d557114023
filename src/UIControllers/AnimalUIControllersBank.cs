using IoC;

namespace UIControllers
{
	/// <summary>
	/// All animal UI controllers.
	/// Added on the game root object.
	/// </summary>
	public class AnimalUIControllersBank : ProducerUIControllersBank
	{
		/// <summary>
		/// Registered so other code can resolve this bank by type.
		/// </summary>
		void Awake()
		{
			IoCContainer.RegisterInstance<AnimalUIControllersBank>(this);
		}
	}
}
