using IoC;

namespace UIControllers
{
	/// <summary>
	/// All seedbed UI controllers.
	/// Added on the game root object.
	/// </summary>
	public class SeedbedUIControllersBank : ProducerUIControllersBank
	{
		/// <summary>
		/// Registered so other code can resolve this bank by type.
		/// </summary>
		void Awake()
		{
			IoCContainer.RegisterInstance<SeedbedUIControllersBank>(this);
		}
	}
}
