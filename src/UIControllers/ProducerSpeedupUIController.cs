/*
 * Shows a running production with a countdown updated once a second and the current speedup cost.
 * It forwards the speedup request to the producer controller. show sets the labels and restarts
 * the clock coroutine. When ShowProductInfo is set, it also shows the first product's kind and
 * sprite. hide stops the coroutine.
 */
using System;
using System.Collections;
using Controllers;
using Models;
using UIComponents;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace UIControllers
{
	public class ProducerSpeedupUIController : EmbracingUIController<IProducerController>
	{
		public RectTransform SpeedupButton;
		public LocalizableText KindLabel;
		public Boolean ProductOnKindLabel;
		public LocalizableText ProgressLabel;
		public String LocalizationKeyForProgressLabel;
		public Text Clock;
		public ResourceRendererUIController Cost;

		public Boolean ShowProductInfo;
		public LocalizableText ProductInfoKindLabel;
		public Image ProductInfoIcon;

		private Lazy.LazyDependency<SpritesLoader> _spritesLoader =new Lazy.LazyDependency<SpritesLoader>();
		protected SpritesLoader spritesLoader { get { return _spritesLoader.Force; } }

		private IEnumerator clockCoroutine ()
		{
			// The loop ends once the component is disabled or inactive.
			while (isActiveAndEnabled) {
				// Rest time is rounded up, so 2.3 seconds left displays as 3.
				Clock.text = Math.Ceiling (this.ObjectController.Model.RestTime).toDateString ();
				// The cost is re-read on every tick, so the shown price follows the model while
				// time runs.
				this.Cost.Resource = ObjectController.Model.SpeedupCost;
				yield return new WaitForSeconds (1);
			}
		}

		public override void show (IWithUIStack objectController)
		{
			base.show (objectController);
			// ProductOnKindLabel picks the first product's kind over the producer's own kind,
			// which then needs a non-empty Product.
			this.KindLabel.text = this.ProductOnKindLabel ? ObjectController.Model.Product[0].Kind : ObjectController.Model.Kind;
			this.ProgressLabel.text = this.LocalizationKeyForProgressLabel;
			this.Cost.Resource = ObjectController.Model.SpeedupCost;
			// Stops a clock left from an earlier show, so only one coroutine updates the labels.
			this.StopAllCoroutines ();
			this.StartCoroutine (this.clockCoroutine ());
			if (ShowProductInfo) {
				String productKind = ObjectController.Model.Product[0].Kind;
				ProductInfoKindLabel.text = productKind;
				this.spritesLoader.LoadSpriteToImage (productKind, ProductInfoIcon);
			}
		}

		public override void hide ()
		{
			base.hide ();
			this.StopAllCoroutines ();
		}

		public void speedup()
		{
			ObjectController.speedupProduction();
		}
	}
}
