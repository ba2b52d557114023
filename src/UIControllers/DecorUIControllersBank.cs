using IoC;
using UnityEngine;

namespace UIControllers
{
	/// <summary>
	/// All decor UI controllers.
	/// One of them added to every decor render.
	/// </summary>
	public class DecorUIControllersBank : MonoBehaviour
	{
		public AbstractObjectUIController Sell;

		/// <summary>
		/// Registered so other code can resolve this bank by type.
		/// </summary>
		private void Awake()
		{
			IoCContainer.RegisterInstance<DecorUIControllersBank>(this);
		}
	}
}
