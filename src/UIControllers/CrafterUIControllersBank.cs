using IoC;
using UnityEngine;

namespace UIControllers
{
	/// <summary>
	/// All craft UI controllers.
	/// Added on the game root object.
	/// </summary>
	public class CrafterUIControllersBank : ProducerUIControllersBank
	{
		/// <summary>
		/// Registered so other code can resolve this bank by type.
		/// </summary>
		void Awake()
		{
			IoCContainer.RegisterInstance<CrafterUIControllersBank>(this);
		}
	}
}
