using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// One pack of the currency dialog: how much it gives and what it costs.
	/// </summary>
	public class BuyCurrencyItemUIController : MonoBehaviour
	{
		public Button Button;
		public Text Amount;
		public Text Price;
	}
}
