/*
 * Links a producer controller to the not-enough-resources dialog, which is always shown; buying
 * resources with gold restarts production, while cancelling or opening the dialog does nothing.
 */
using UnityEngine;
using UIControllers;

namespace Controllers
{
	public class ProducerNotEnoughContext :INotEnoughtResourcesContext
	{
		protected IProducerController js;

		public ProducerNotEnoughContext()
		{

		}

		public ProducerNotEnoughContext(IProducerController controller)
		{
			js = controller;
		}

		#region INotEnoughtResourcesContext implementation

		public virtual void resourcesForGoldBought()
		{
			// Passes this context back into startProduction.
			js.startProduction(this);
		}

		public virtual void resourcesForGoldCanceled()
		{
		}

		public void resourcesForGoldBeforeDialogDisplayed()
		{
		}

		public bool ShouldDisplayDialog {	
			get {
				return true;	
			}
		}

		#endregion

	}
}
