/*
 * Turns a landed resource heap into a flying income. income either emits at once (force) or starts
 * a timer that forces it after HeapLifetime seconds. Emitting takes a pooled income element, lays
 * it over the heap's screen rectangle with the heap's icon, picks a destination, hands it to
 * ResourceHeapsController and destroys the heap.
 */
using UnityEngine;
using Controllers;

using System.Collections;

namespace UIControllers
{
	public class ResourceHeapIncomeBehaviour : DependentBehaviour, IResourceHeapIncomeBehaviour
	{
		protected ResourceHeapUIController resourceHeapUIController;
		/// <summary>
		/// Holds the running lifetime timer so that a forced income can cancel it.
		/// </summary>
		protected Coroutine			  lifetimeCouroutine;

		[UnityDI.Dependency]
		public ResourceHeapsController ResourceHeapsController			{ protected get; set; }
		[UnityDI.Dependency]
		public ScreenUIController	  ScreenUIController				{ protected get; set; }

		public 	ResourceHeapIncomeBehaviour()
		{
		}

		protected virtual void emitIncome () {
			ResourceHeapIncomeUIController resourceHeapIncome	   = this.ResourceHeapsController.ResourceHeapIncomePool.Get();
			Rect					       resourceHeapIncomeRect  = this.resourceHeapUIController.ScreenRect;
			RectTransform			       resourceHeapIncomeRectT = resourceHeapIncome.transform as RectTransform;

			resourceHeapIncomeRectT.SetParent(this.ResourceHeapsController.IncomesContainer, false);
			resourceHeapIncomeRectT.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, resourceHeapIncomeRect.width);
			resourceHeapIncomeRectT.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, resourceHeapIncomeRect.height);
			resourceHeapIncomeRectT.anchoredPosition = resourceHeapIncomeRect.center;

			resourceHeapIncome.Icon.overrideSprite = this.resourceHeapUIController.Icon.overrideSprite;


			// Uses the first custom destination whose resource has the same runtime type as the
			// heap's, or DefaultHeapDestination when none matches or the list is null.
			Controllers.ResourceHeapIncomeDestinationPair resourceHeapIncomeDestinationPair = this.ResourceHeapsController.HeapIncomeCustomDestinations == null ? null : System.Array.Find(this.ResourceHeapsController.HeapIncomeCustomDestinations, (Controllers.ResourceHeapIncomeDestinationPair destination) => { return destination.Resource.GetType() == this.resourceHeapUIController.Resource.GetType(); });

			resourceHeapIncome.Resource    = this.resourceHeapUIController.Resource;
			resourceHeapIncome.Destination = resourceHeapIncomeDestinationPair == null ? this.ResourceHeapsController.DefaultHeapDestination : resourceHeapIncomeDestinationPair.Destination;

			this.ResourceHeapsController.pushFlyingIncome(resourceHeapIncome);

			// The heap object is destroyed after its data has been copied to the income.
			GameObject.Destroy(this.resourceHeapUIController.gameObject);
		}

		protected virtual IEnumerator LifetimeCoroutine() {
			yield return new WaitForSeconds(this.ResourceHeapsController.HeapLifetime);

			this.income(true);
		}

		protected virtual void income (bool force) {
			if (force) {
				if (this.lifetimeCouroutine != null) {
					// Stopping the timer first keeps it from emitting a second time for this heap.
					this.StopCoroutine(this.lifetimeCouroutine);
				}

				this.emitIncome();
			} else {
				this.lifetimeCouroutine = this.StartCoroutine(LifetimeCoroutine());
			}
		}

		public virtual void income (ResourceHeapUIController resourceHeapUIController, bool force = false) {
			// Stores the heap for emitIncome before choosing the path.
			this.resourceHeapUIController = resourceHeapUIController;
			this.income(force);
		}
	}
}
