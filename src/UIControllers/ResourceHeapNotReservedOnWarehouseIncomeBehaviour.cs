/*
 * An income behaviour that first reserves warehouse space for the heap's resource. When reserving
 * throws, the heap stays, the failure is logged, a single warehouse Unload subscription is added
 * to retry, and the overflow message and capacity dialog may be shown.
 */
using Controllers;
using Events;
using UnityEngine;

using System.Collections;

namespace UIControllers
{
	public class ResourceHeapNotReservedOnWarehouseIncomeBehaviour : ResourceHeapIncomeBehaviour
    {
		/// <summary>
		/// Keeps the unload handler from being subscribed more than once.
		/// </summary>
		private bool subscribedToWarehouseEvent;

		public bool SelfServed { get; private set; }

		[UnityDI.Dependency]
		public WarehouseStateController     WarehouseStateController		{ protected get; set; }
		[UnityDI.Dependency]
		public FlyingMessageController      FlyingMessageController		{ protected get; set; }
		[UnityDI.Dependency]
		public PrinceController             PrinceController				{ protected get; set; }
		[UnityDI.Dependency]
		public WarehouseCapacityUIController WarehouseCapacityUIController { protected get; set; }

        protected void warehouseUnloadHandler () {
			this.income(true, false);
		}

		/// <summary>
		/// Build-up is forced before waiting so the injected controllers are set when the retry
		/// runs; the timed retry shows no overflow message.
		/// </summary>
		protected override IEnumerator LifetimeCoroutine() 
		{
			this.buildUp.force();

			yield return new WaitForSeconds(this.ResourceHeapsController.HeapLifetime);
			
			this.income(true, false);
		}

		protected void income (bool force, bool displayOweflowMessage) {
			if (force) {
				try {
					this.WarehouseStateController.reserve(resourceHeapUIController.Resource, false);
					// Calls the base overload directly, since this.income(force) would route back
					// here through the override.
					base.income(force);

					if (this.subscribedToWarehouseEvent) {
						GameEvents.Warehouse[WarehouseEventType.Unload] -= this.warehouseUnloadHandler;
					}
				} catch (WarehouseStateControllerException error) {
					this.LogException(error);

					if (!this.subscribedToWarehouseEvent) {
						this.subscribedToWarehouseEvent = true;
						GameEvents.Warehouse[WarehouseEventType.Unload] += this.warehouseUnloadHandler;
					}

					if (displayOweflowMessage) {
						this.FlyingMessageController.emit(LangKeys.WarehouseOverflow, resourceHeapUIController.ObjectController);
						this.WarehouseCapacityUIController.display(null);
					}
				}
			} else {
				base.income(force);
			}
		}

		/// <summary>
		/// Calls that arrive through the base path show the overflow message when reserving fails.
		/// </summary>
		protected override void income (bool force) {
			this.income(force, true);
		}

		protected override Color DefaultLogColor {
			get {
				return Color.green;
			}
		}
    }
}
