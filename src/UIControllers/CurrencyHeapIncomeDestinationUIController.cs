/*
 * A heap income destination whose display, hide and delayed variants all do nothing, so incomes
 * routed here show no destination feedback.
 */
using Controllers;
using UnityEngine;

namespace UIControllers
{
	public class CurrencyHeapIncomeDestinationUIController : ResourceHeapIncomeDestinationUIController
	{ 
		public override void display(Models.IResource resource) { }
		public override void hide() { }
		public override void delayedDisplay (Models.IResource resource, float seconds) { }
		public override void delayedHide (float seconds) { }
	}
}
