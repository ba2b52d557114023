/*
 * Waits out a long press on an object before arrangement starts. On push it shows the press
 * progress for ObjectController. A release, or a pan that moves far enough, cancels the wait by
 * hiding the progress and popping. When pressProgressComplete is called, it hands the object and
 * the press position to the arrangement context and replaces itself with it, so it never stays
 * below.
 */
using TouchScript.Gestures;
using UnityEngine;

namespace Controllers
{
	public class ObjectPreArrangementGesturesContext : GesturesContext
	{

		public PanGesture Pan;
		public ReleaseGesture ReleaseGesture;
		#region Dependencies
		#region Internal dependencies
		[UnityDI.Dependency]
		public GesturesContextManager GesturesContextManager { private get; set; }
		#endregion External dependencies
		[UnityDI.Dependency]
		public ObjectArrangementGestureContext ObjectArrangementGesturesContext { private get; set; }
		#endregion


		public IPurchasableObjectController ObjectController;

		private Lazy.LazyDependency <UIControllers.ArrangementPressProgressUIController> ArrangementPressProgressUIController;

		[System.NonSerialized]
		public Vector2 LongPressScreenPosition;

		protected override void Awake ()
		{
			base.Awake ();
			ArrangementPressProgressUIController = new Lazy.LazyDependency <UIControllers.ArrangementPressProgressUIController> ();
			IoC.IoCContainer.RegisterInstance <ObjectPreArrangementGesturesContext> (this);
		}

		protected override void subscribe() {
			base.subscribe ();
			ReleaseGesture.Released += releasedHandler;
			Pan.TransformStarted += panStartedHandler;
			Pan.Transformed += panTransformedHandler;
		}

		protected override void unsubscribe() {
			base.unsubscribe ();
			ReleaseGesture.Released -= releasedHandler;
			Pan.TransformStarted -= panStartedHandler;
			Pan.Transformed -= panTransformedHandler;
		}

		private void releasedHandler(object sender, System.EventArgs e) {
			pressProgressFailed ();
		}

		// what if user clicks button to make us think that we are panning
		private Vector2 panStartedNormScrPos;
		private void panStartedHandler(object sender, System.EventArgs e) {
			panStartedNormScrPos = Pan.NormalizedScreenPosition;
		}

		private void panTransformedHandler(object sender, System.EventArgs e) {
			var prec = 0.01f;
			// Squared distance in normalized screen units: a move of 0.1 of the screen gives 0.01,
			// which is not above prec, so only a farther move cancels.
			var distance = (panStartedNormScrPos - Pan.NormalizedScreenPosition).sqrMagnitude;
			if (distance > prec) {
				pressProgressFailed ();
			}
		}

		public void pressProgressComplete() {
			ObjectArrangementGesturesContext.ObjectController = ObjectController;
			ObjectArrangementGesturesContext.PinScreenPosition = LongPressScreenPosition;
			// replaceContext pops this context rather than deepening it, so when the arrangement
			// context later pops, whatever lay under the press bubbles up.
			GesturesContextManager.replaceContext (ObjectArrangementGesturesContext);
		}

		private void pressProgressFailed() {
			ArrangementPressProgressUIController.Force.hide ();
			GesturesContextManager.popContext ();
		}

		public override void OnPushed ()
		{
			base.OnPushed ();
			ArrangementPressProgressUIController.Force.show (ObjectController);
		}
	}
}
