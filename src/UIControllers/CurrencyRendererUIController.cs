/*
 * Shows the amount of one currency, with an optional /limit suffix, and keeps it current. OnEnable
 * subscribes to resource change events and reads the amount once, and OnDisable unsubscribes. The
 * display and hide overrides from the heap income base class are empty, so those calls leave this
 * renderer unchanged.
 */
using Controllers;
using Events;
using Lazy;
using Models;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	public class CurrencyRendererUIController : ResourceHeapIncomeDestinationUIController
    {
		private LazyDependency<UserController> UserController;
		
		public Text Amount;
		public ScriptableObject CurrencyType;

		public bool haveLimit;
		public int limit;

		protected override void Awake()
        {
			base.Awake();
			UserController = new LazyDependency<UserController>();
		}
		
		private void OnEnable()
		{
			GameEvents.Resource[ResourceEventType.Changed] += resourceChanged;
			
			// Any exception while reading the resource is dropped, leaving the previous text.
			try //because load(Existing), or other methods can raise exceptions
			{
				refreshText();
			}
			catch
			{}
		}
        
        private void OnDisable()
		{
			GameEvents.Resource[ResourceEventType.Changed] -= resourceChanged;
		}
		
		private void refreshText()
		{
			IResource resource = UserController.Force.getResource((CurrencyType as IResource).Kind);
			string limitString = getLimitString(resource.Amount);
			Amount.text = resource.AmountString + limitString;
		}
		
		private string getLimitString(int amount)
		{
			string limitStr = string.Empty;
			// The suffix appears only while the amount is within the limit: with a limit of 50, an
			// amount of 30 shows 30/50 and an amount of 60 shows just 60.
			if (haveLimit && amount <= limit)
			{
				limitStr = "/" + limit;
			}
			return limitStr;
		}
		
		//Automatic update text when resource changed
		private void resourceChanged(IResource resource)
		{
			// Only events for this renderer's currency update the text; all others are ignored.
			if (resource.sameTypeAs(CurrencyType as IResource))
			{
				Amount.text = resource.Amount + getLimitString(resource.Amount);
			}
		}
		
		public void SetLimitParams(bool haveLimit, int limit)
		{
			this.haveLimit = haveLimit;
			this.limit = limit;
            refreshText();
		}

        public override void display (IResource resource)
        {
        }

        public override void hide ()
        {
        }

        public override void delayedDisplay (IResource resource, float seconds)
        {
        }

        public override void delayedHide (float seconds)
        {
        }
    }
}
