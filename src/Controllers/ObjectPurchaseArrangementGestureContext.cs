using TouchScript.Gestures;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace Controllers
{
	/// <summary>
	/// Places a newly bought object; the purchase completes only when the context is finally
	/// popped.
	/// </summary>
	public class ObjectPurchaseArrangementGestureContext : ObjectArrangementBaseGestureContext
	{
		public ObjectPurchaseArrangementFinishHandler onArrangementFinish;
		private bool isArrangementAccepted;


		protected override void registerInstance ()
		{
			IoC.IoCContainer.RegisterInstance<ObjectPurchaseArrangementGestureContext> (this);
		}

		public override void arrangementAccepted ()
		{
			gesturesContextManager.popContext ();
		}

		public override void arrangementRefused ()
		{
			// Refusing cancels the purchase; OnPopped then destroys the object.
			isArrangementAccepted = false;
			gesturesContextManager.popContext ();
		}

		// When another context is pushed firts of all this method 
		// is called because of deepening
		// we dond't want to unbind the object
		protected override void unbindObject() {
		}

		// Also onPushed is called when this context is deepened again.
		public override void OnPushed() {
			base.OnPushed ();
			isArrangementAccepted = true;
		}

		protected void internalOnPopped (GesturesContext popByContext)
		{
			base.OnPopped (popByContext);
			// A destroyed object counts as a failed purchase.
			if (isArrangementAccepted && !ObjectController.IsDestroyed) {
				var purchaseResult = worldController.buyObject (ObjectController);

				if (onArrangementFinish != null) {
					onArrangementFinish (purchaseResult, ObjectController);
				}
			} else {
				if (onArrangementFinish != null) {
					onArrangementFinish(false, ObjectController);
				}
			}
		}

		private IEnumerator lateOnPopped(GesturesContext popByContext) {
			yield return null;

			internalOnPopped (popByContext);
		}

		// is the better technique for onPopped method
		// because onPopped can be called 10 times
		// while the context is not disposed
		// unfortunatly it is called during context lifetime also prevents object animations
		// 
		// Slightly lated called since textures context is disposable
		// and context responsibility is distibuted over gestures context
		protected virtual void startLateOnPopped(GesturesContext popByContext) {
			StartCoroutine (lateOnPopped (popByContext));
		}

		public override void OnPopped(GesturesContext popByContext) {

			// Acceptance also requires a valid cell. Any invalid object is destroyed now, before
			// the delayed purchase.
			isArrangementAccepted = isArrangementAccepted && worldController.objectCouldBeBoundToItsPosition (ObjectController);
			if (!isArrangementAccepted && !ObjectController.IsDestroyed) {
				ObjectController.destroy ();
			}

			startLateOnPopped (popByContext);
		}

		public override bool isStackableWithContext (GesturesContext deepenByContext)
		{
			// Only camera movement stacks above; any other context pops this one and ends the
			// purchase.
			return deepenByContext is ObjectArrangementPlanetTransitionContext;
		}

		public delegate void ObjectPurchaseArrangementFinishHandler(bool success, IPurchasableObjectController objectController);
	}
}
