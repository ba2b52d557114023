/*
 * Shows or hides its GameObject; these methods hide, rather than override, the base class's
 * virtual ones.
 */
using UnityEngine;

namespace UIControllers
{
	public class AdvicesUIController : PrinceHouseTabContentUIController
	{
		#region IUIController implementation

		public void display ()
		{
			gameObject.SetActive (true);
		}

		public void hide ()
		{
			gameObject.SetActive (false);
		}

		#endregion

	}
}
