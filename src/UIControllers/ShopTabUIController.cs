using UnityEngine;

namespace UIControllers
{
	/// <summary>
	/// Tab button of the shop dialog; a click opens its tab.
	/// </summary>
	public class ShopTabUIController : MonoBehaviour
	{
		public ShopTabType TabType;

		public void click()
		{
			GetComponentInParent<ShopUIController>().tabClick(this);
		}
	}
}
