/*
 * Fills a producer's pre-production panel and passes the start request to the producer controller.
 * The panel shows the producer kind as its title, the production time, and one row for each raw
 * resource it needs. show must run before startProduction, because both read the ObjectController
 * that the base show sets. If the panel is shorter than MinSize, show first raises it to that
 * height.
 */
using System;
using Controllers;
using Models;
using UIComponents;
using UnityEngine;
using UnityEngine.UI;
using UnityDI;
using Utils;

namespace UIControllers
{
	public class ProducerPreproductionUIController : EmbracingUIController<IProducerController>
	{
		public Transform Resources;
		public ProducerRawRendererUIController ResourcePrototype;
		public Text Time;
		public LocalizableText Title;
		public RectTransform StartButton;

		private Lazy.LazyDependency<ObjectFocusGesturesContext> _objectFocusGesturesContext =
			new Lazy.LazyDependency<ObjectFocusGesturesContext> ();

		protected ObjectFocusGesturesContext objectFocusGesturesContext {
			get { return _objectFocusGesturesContext.Force; }
		}
		private Lazy.LazyDependency<GesturesContextManager> _gesturesContextManager = 
			new Lazy.LazyDependency<GesturesContextManager> ();

		protected GesturesContextManager gesturesContextManager {
			get { return _gesturesContextManager.Force; }
		}

		public override void show (IWithUIStack objectController)
		{
			base.show (objectController);

			RectTransform thisRectTransform = transform as RectTransform;
			// Only the height is raised, never lowered: a panel already taller than MinSize keeps
			// its size.
			if (thisRectTransform.sizeDelta.y < MinSize) {
				thisRectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, MinSize);
			}

			// Rows from an earlier show are cleared first, so showing the panel again doesn't
			// duplicate them.
			Resources.removeAllChilds ();
			Time.text = ObjectController.Model.ProgressTime.toDateString ();
			Title.text = ObjectController.Model.Kind;
			foreach (var res in ObjectController.Model.Raw) {
				var resobj = Instantiate (ResourcePrototype);
				// Passing false keeps the clone's local layout instead of its world position;
				// setting Needed afterwards computes and renders the amount.
				resobj.transform.SetParent (Resources, false);
				resobj.gameObject.SetActive (true);
				resobj.Needed = res;
			}
		}

		public void startProduction ()
		{
			// A UserControllerResourceException is swallowed here; the not-enough context given to
			// the controller, built around it, is handed that case.
			try {
				ObjectController.startProduction (new ProducerPreproductionUINotEnoughContext (ObjectController));
			} catch (UserControllerResourceException) {
				// nothing to do.
			}
		}
	}
}
