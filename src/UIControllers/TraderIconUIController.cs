/*
 * Bubble icon for a TraderController that passes taps to the controller's interactor.
 */
using Controllers;
using UnityEngine;

namespace UIControllers
{
	public class TraderIconUIController : BubbleIconUIController<TraderController>
	{
		public void tapped()
		{
			ObjectController.Interactor.OnTapped();
		}
	}
}
