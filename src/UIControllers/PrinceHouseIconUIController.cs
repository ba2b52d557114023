/*
 * Forwards a tap on the house's bubble icon to the interactor of the PrinceHouseController object
 * it belongs to.
 */
using UnityEngine;
using Controllers;
using Models;
using UnityDI;
using UnityEngine.Events;
using Lazy;

namespace UIControllers
{
	public class PrinceHouseIconUIController : BubbleIconUIController<PrinceHouseController>
	{
		public void tapped()
		{
			ObjectController.Interactor.OnTapped();
		}
	}
}
