/*
 * A tab button whose Type keys its content in PrinceHouseUIController; Interactable toggles the
 * Button taken from this object in Awake.
 */
using Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	public class PrinceHouseTabUIController : DependentBehaviour
	{
		private Button button;

		public PrinceHouseTab Type;
		public bool Interactable
		{
			set
			{
				button.interactable = value;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			button = GetComponent<Button>();
		}
	}
}
