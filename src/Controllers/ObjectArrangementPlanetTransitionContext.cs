/*
 * Temporary context pushed when a press misses the object being arranged. While it is on top, pan,
 * scale, flick and press gestures drive the planet camera instead of the object. Finishing a pan
 * or a scale pops it, so the arrangement context below bubbles back up; a tap pops it and accepts
 * the arrangement.
 */
using System;
using TouchScript.Gestures;
using UnityEngine;
using UnityDI;

namespace Controllers
{
	public class ObjectArrangementPlanetTransitionContext : GesturesContext
	{
		[Dependency]
		public PrinceCamera.CameraPlanetView CameraPlanetView { private get; set; }
		protected override void Awake ()
		{
			base.Awake ();
			IoC.IoCContainer.RegisterInstance <ObjectArrangementPlanetTransitionContext> (this);
		}

		[Dependency]
		public GesturesContextManager GesturesContextManager { private get; set; }

		#region Gestures

		public FlickGesture Flick;
		public PanGesture Pan;
		public ScaleGesture Scale;

		public TapGesture Tap;
		public PressGesture Press;
		#endregion

		protected override void subscribe() {
			base.subscribe ();

			Flick.Flicked += flickedHandler;
			Pan.Transformed += pannedHandler;
			Pan.TransformCompleted += panCompletedHandler;
			Scale.Transformed += scaledHandler;
			Scale.TransformCompleted += scaleCompletedHandler;

			Tap.Tapped += tappedHandler;
			Press.Pressed += pressedHandler;
		}

		protected override void unsubscribe() {
			base.unsubscribe ();

			Flick.Flicked -= flickedHandler;
			Pan.Transformed -= pannedHandler;
			Pan.TransformCompleted -= panCompletedHandler;
			Scale.Transformed -= scaledHandler;
			Scale.TransformCompleted -= scaleCompletedHandler;

			Tap.Tapped -= tappedHandler;
			Press.Pressed -= pressedHandler;
		}

		#region gestures handlers
		private void pannedHandler (object sender, EventArgs e)
		{
			CameraPlanetView.pannedHandler (Pan);
		}

		/// <summary>
		/// Ending a pan returns control to the context below, which bubbles and resubscribes its
		/// handlers.
		/// </summary>
		private void panCompletedHandler(object sender, EventArgs e) {
			GesturesContextManager.popContext ();
		}

		private void scaledHandler (object sender, EventArgs e)
		{
			CameraPlanetView.scaledHandler (Scale, false);
		}

		private void scaleCompletedHandler(object sender, EventArgs e) {
			GesturesContextManager.popContext ();
		}
		private void flickedHandler (object sender, EventArgs e)
		{
			CameraPlanetView.flickedHandler (Flick);
		}

		private void pressedHandler (object sender, EventArgs e)
		{
			CameraPlanetView.pressedHandler (Press);
		}

		/// <summary>
		/// Pops first so that peekContext returns the arrangement context beneath;
		/// peekContext&lt;T&gt; yields null if the new top is not an
		/// ObjectArrangementBaseGestureContext.
		/// </summary>
		private void tappedHandler (object sender, EventArgs e)
		{
			GesturesContextManager.popContext ();
			GesturesContextManager.peekContext <ObjectArrangementBaseGestureContext> ().arrangementAccepted ();
		}
		#endregion
	}
}
