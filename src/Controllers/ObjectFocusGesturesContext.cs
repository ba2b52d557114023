/*
 * Keeps focus on one object (Focus) until the user starts a pan, starts a scale with both fingers
 * off the UI, or releases away from that object. Any of these pops the context and tells the
 * object's interactor it lost focus. On pop or deepen it may also call
 * princeController.postflight, depending on which context took over and how. It never stays under
 * another context, and a deepen is handled as a pop.
 */
using UnityEngine;
using System;
using TouchScript.Gestures;

namespace Controllers
{
	public class ObjectFocusGesturesContext : GesturesContext
	{
		#region Dependencies

		private Lazy.LazyDependency <GesturesContextManager> _gesturesContextManager = new Lazy.LazyDependency <GesturesContextManager> ();
		protected GesturesContextManager gesturesContextManager { get { return _gesturesContextManager.Force; } }

		private Lazy.LazyDependency <GesturesBankController> _gesturesBankController = new Lazy.LazyDependency <GesturesBankController> ();
		protected GesturesBankController gesturesBankController { get { return _gesturesBankController.Force; } }

		private Lazy.LazyDependency <PrinceController> _princeController = new Lazy.LazyDependency <PrinceController> ();
		protected PrinceController princeController { get { return _princeController.Force; } }

		#endregion

		/// <summary>
		/// Set when a release away from Focus pops the context; cleared on push and on bubble.
		/// </summary>
		private bool poppedUsingTap;

		public IAbstractObjectController Focus;

		public ReleaseGesture Release;
		public PanGesture Pan;
		public ScaleGesture Scale;

		protected override void Awake ()
		{
			base.Awake ();
			IoC.IoCContainer.RegisterInstance <ObjectFocusGesturesContext> (this);
		}

		protected override void subscribe() {
			base.subscribe ();
			Release.Released += releaseHandler;
			Pan.TransformStarted += panStartedHandler;
			Scale.TransformStarted += scaleStartedHandler;
		}

		protected override void unsubscribe() {
			base.unsubscribe ();
			Release.Released -= releaseHandler;
			Pan.TransformStarted -= panStartedHandler;
			Scale.TransformStarted -= scaleStartedHandler;
		}

		public override void OnPushed ()
		{
			base.OnPushed ();
			poppedUsingTap = false;
		}

		public override void OnBubbled ()
		{
			base.OnBubbled ();
			poppedUsingTap = false;
		}

		public override void OnPopped (GesturesContext popByContext)
		{
			base.OnPopped (popByContext);
			Focus.Interactor.OnLostFocus ();

			// postflight is skipped when the new context is a panning context. It is also skipped
			// when the new context is the camera planet view context and the pop came from a
			// release away from Focus.
			if (!(popByContext is PrinceCamera.CameraPlanetViewGesturesContext) || !poppedUsingTap) {
				if (!(popByContext is IPanningGesturesContext)) {
					princeController.postflight ();
				}
			}
		}

		/// <summary>
		/// Handled as a pop, so OnLostFocus and the postflight check run here too.
		/// </summary>
		public override void OnDeepen (GesturesContext deepenByContext) {
			OnPopped (deepenByContext);
		}

		private void pop() {
			gesturesContextManager.popContext ();
			Focus.Interactor.OnLostFocus ();
		}

		#region handlers
		private void panStartedHandler(object sender, EventArgs e) {
			pop ();
		}

		private void releaseHandler(object sender, EventArgs e) {
			var ray = Camera.main.ScreenPointToRay (Release.ScreenPosition);
			RaycastHit hit;
			// A release whose ray, using the given layer mask, hits the Focus object keeps the
			// focus. Any other release, including one that hits nothing, counts as a tap out.
			if (Physics.Raycast (ray, out hit, float.PositiveInfinity, 12099072) && Focus == hit.collider.GetComponentInParent<IAbstractObjectController> ()) {
				return;
			}
			poppedUsingTap = true;
			pop ();
		}

		private void scaleStartedHandler(object sender, EventArgs e) {
			// Reads the first two active touches; the context pops only when neither is over UI,
			// so pinching on UI panels keeps the focus.
			if (!Utils.CanvasHelper.pointOverUI(Scale.ActiveTouches[0]) && !Utils.CanvasHelper.pointOverUI(Scale.ActiveTouches[1])) {
				gesturesContextManager.popContext ();
				princeController.postflight ();
			}
		}
		#endregion

		public override bool isStackableWithContext (GesturesContext deepenByContext)
		{
			return false;
		}
	}
}
