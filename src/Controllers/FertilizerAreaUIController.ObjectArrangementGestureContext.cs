/*
 * Places an object through the fertilizer area panel. Pushing the context resets acceptance,
 * pushes a gesture delegate and shows the panel at the pan position. Pan drags move the panel
 * within the canvas, and presses that hit no UI tagged Fertilizer Area push the planet transition
 * context. arrangementAccepted or arrangementRefused pops the context. One frame after the pop,
 * the object is bought or destroyed, the delegate is popped and the panel is hidden.
 * ObjectController must be set before the push.
 */
using Lazy;
using Models;
using System;
using System.Collections;
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utils;

namespace Controllers
{
	public class FertilizerAreaArrangementGesturesContext : GesturesContext
	{
		/// <summary>
		/// Set only by arrangementAccepted, just before the pop, and reset on every push;
		/// lateOnPopped reads it to choose between buying and destroying the object.
		/// </summary>
		private bool acceptArrangement = false;
		/// <summary>
		/// Screen rect of the enclosing canvas, computed on the first pan event and reused for
		/// every later one.
		/// </summary>
		private Rect? canvasRect;
		/// <summary>
		/// Object being placed; OnPushed casts it to IWithUIStack, so a controller without that
		/// interface makes the push throw InvalidCastException.
		/// </summary>
		public IPurchasableObjectController ObjectController { private get; set; }
		public PanGesture Pan;
		public TouchScript.Gestures.PressGesture Press;
		
		protected UIControllers.FertilizerAreaUIController fertilizerAreaUIController { get { return _fertilizerAreaUIController.Force; } }
		private LazyDependency<UIControllers.FertilizerAreaUIController> _fertilizerAreaUIController = new LazyDependency<UIControllers.FertilizerAreaUIController>();
		protected FlyingMessageController flyingMessageController { get { return _flyingMessageController.Force; } }
		private LazyDependency<FlyingMessageController> _flyingMessageController = new LazyDependency<FlyingMessageController>();
		protected GesturesBankController gesturesBankController { get { return _gesturesBankController.Force; } }
		private LazyDependency<GesturesBankController> _gesturesBankController = new LazyDependency<GesturesBankController>();
		protected ObjectArrangementPlanetTransitionContext objectArrangementPlanetTransitionContext { get { return _objectArrangementPlanetTransitionContext.Force; } }
		private LazyDependency<ObjectArrangementPlanetTransitionContext> _objectArrangementPlanetTransitionContext = new LazyDependency<ObjectArrangementPlanetTransitionContext>();
		protected GesturesContextManager gesturesContextManager { get { return _gesturesContextManager.Force; } }
		private LazyDependency<GesturesContextManager> _gesturesContextManager = new LazyDependency<GesturesContextManager>();
		protected WorldController worldController { get { return _worldController.Force; } }
		private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();

		protected override void Awake() {
			base.Awake();
			IoC.IoCContainer.RegisterInstance<FertilizerAreaArrangementGesturesContext>(this);
		}

		public override void OnPushed()
		{
			base.OnPushed();

			acceptArrangement = false;
			gesturesBankController.pushDelegate(FertilizerAreaFriendlyGestureDeleate.Instance);
			fertilizerAreaUIController.show((IWithUIStack)ObjectController, Pan.ScreenPosition);
		}

		/// <summary>
		/// чтобы избежать мигания ui когда одновременно уходит transition context и notification взаимодейсвия перемещается в начало стека
		/// </summary>
		private IEnumerator lateOnPopped(GesturesContext popByContext)
		{
			//необходимо, чтобы notification добрался до конца сцены
			yield return null;
			
			// base.OnPopped runs here, one frame late, rather than directly in OnPopped.
			base.OnPopped(popByContext);
			if (acceptArrangement)
			{
				try
				{
					RectTransform fertilizerAreaRectTransform = fertilizerAreaUIController.RectTransform;
					// The panel's anchored position is mapped through its parent transform, then
					// converted to a game Position by worldController.
					Position position = worldController.screenToPosition(fertilizerAreaRectTransform.parent.TransformPoint(fertilizerAreaRectTransform.anchoredPosition));

					// Written to the model before the checks, which receive the controller rather
					// than the position.
					ObjectController.Model.Position = position;

					bool locationLocked = worldController.getLocation(position.Location).Model.Locked;
					bool positionIsUsables = worldController.isObjectPositionUsable(ObjectController);
					
					// Buys only when the location is unlocked and the spot is usable; either
					// failure destroys the object and shows bad_location.
					if (!locationLocked && positionIsUsables) {
						worldController.buyObject(ObjectController);
					} else {
						ObjectController.destroy();
						flyingMessageController.emit("bad_location");
					}
				}
				catch (WorldControllerException exception)
				{
					LogException(exception);
					ObjectController.destroy();
					flyingMessageController.emit("bad_location");
				}
			}
			else
			{
				ObjectController.destroy();
			}
			
			// Undoes the delegate push from OnPushed, but only after the object has been handled.
			gesturesBankController.popDelegate();
			
			fertilizerAreaUIController.hide();
		}
		
		public override void OnPopped(GesturesContext popByContext)
		{
			StartCoroutine(lateOnPopped(popByContext));
		}

		private void missPressHandler()
		{
			gesturesContextManager.pushContext(objectArrangementPlanetTransitionContext);
		}

		protected override void subscribe()
		{
			base.subscribe();
			Pan.Transformed += HandleTransformed;
			Press.Pressed += HandlePressed;
		}
		protected override void unsubscribe()
		{
			base.unsubscribe();
			Pan.Transformed -= HandleTransformed;
			Press.Pressed -= HandlePressed;
		}

		private void HandleTransformed (object sender, EventArgs e)
		{
			if (!canvasRect.HasValue) {
				canvasRect = (fertilizerAreaUIController.GetComponentInParent<Canvas>().transform as RectTransform).getScreenRect();
			}
			// The panel's screen rect is shifted by this frame's pan delta to test where it would
			// land.
			Rect exceptCancelRect = fertilizerAreaUIController.RectTransform.getScreenRect().add(Pan.DeltaPosition);
			// The move applies only if the canvas rect contains the shifted rect; otherwise the
			// whole delta is dropped rather than clamped, so the panel stays where it was.
			if (canvasRect.Value.Contains(exceptCancelRect)) {
				fertilizerAreaUIController.transform.position += (Vector3)Pan.DeltaPosition;
			}
		}

		private void HandlePressed (object sender, EventArgs e)
		{
			var uiHits = Utils.CanvasHelper.UIHits (Press.ActiveTouches[0]);
			var deleteAreaHit = uiHits.Exists (hit => {return hit.gameObject.tag == "Fertilizer Area";});
			// A press on anything not tagged Fertilizer Area pushes the planet transition context
			// over this one.
			if (!deleteAreaHit) {
				missPressHandler ();
			}
		}

		public void arrangementAccepted() {
			// Must be set before popContext, because OnPopped reads it in the coroutine a frame
			// later.
			acceptArrangement = true;
			gesturesContextManager.popContext();
		}

		public void arrangementRefused() {
			gesturesContextManager.popContext();
		}

		/// <summary>
		/// Returns true only for ObjectArrangementPlanetTransitionContext, the context that
		/// missPressHandler pushes.
		/// </summary>
		public override bool isStackableWithContext(GesturesContext deepenByContext)
		{
			return deepenByContext is ObjectArrangementPlanetTransitionContext;
		}
	}
}
