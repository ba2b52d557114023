/*
 * Shows a dialog listing up to four missing resources, each with a hint button, plus their price
 * in gold. display fills the container from ResourcePrototype and remembers the resources and an
 * optional context. buy then either buys them through WorldController or, when a missing entry is
 * Coins, opens the currency purchase in coin mode. The context is told once of a purchase or a
 * cancel and is then dropped.
 */
using UnityEngine;
using UnityEngine.UI;
using IoC;
using Models;
using System;
using UnityDI;
using Controllers;
using Lazy;
using Utils;

namespace UIControllers
{
	public class NotEnoughResourcesUIControllerException : Exception
	{
		public NotEnoughResourcesUIControllerException(string message) : base(message)
		{
		}
	}

	public class NotEnoughResourcesUIController : DialogUIController
	{
		protected WorldController worldController { 
			get {
				return _worldController.Force;
			}
		}
		private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();

		protected BuyCurrencyUIController buyCurrencyUIController { 
			get {
				return _buyCurrencyUIController.Force;
			}
		}
		private LazyDependency<BuyCurrencyUIController> _buyCurrencyUIController = new LazyDependency<BuyCurrencyUIController>();

		private IResources notEnoughResources;
		/// <summary>
		/// Caller's callback; it is set to null right after being told of a buy or a cancel, so it
		/// hears at most one outcome per display.
		/// </summary>
		private INotEnoughtResourcesContext context;

		public RectTransform resourcesContainer;
		public ResourceRendererUIController Price;
		public ResourceRendererWithHintButtonUIController ResourcePrototype;
	
		protected override void Awake()
		{
			base.Awake();
			IoCContainer.RegisterInstance(this);
		}

		public override void display()
		{
			throw new NotEnoughResourcesUIControllerException("Use 'void show(Resources notEnoughResources)' instead");
		}

		/// <summary>
		/// First Coins entry among the missing resources, or null; when set, it hides Price and
		/// sends buy to the currency dialog.
		/// </summary>
		private Coins notEnoughCoins;

		private void checkNotEnoughResourcesOnCoins(IResources notEnoughResources) {
			notEnoughCoins = null;
			foreach (var resource in notEnoughResources) {
				if (resource is Coins) {
					notEnoughCoins = resource as Coins;
					break;
				}
			}
		}

		private void refreshBuyButtonOnCoins() {
			Price.gameObject.SetActive(notEnoughCoins == null);
		}

		public void display(IResources notEnoughResources, INotEnoughtResourcesContext context = null)
		{
			// A context that declines the dialog stops everything here, so the earlier resources
			// and context stay in place.
			if (context != null && ! context.ShouldDisplayDialog) {
				return;
			}
			base.display();
			if (notEnoughResources.Count > 4)
			{
				throw new NotEnoughResourcesUIControllerException("More than 4 resurces not permitted");
			}

			checkNotEnoughResourcesOnCoins(notEnoughResources);

			// Old rows are removed so that repeated calls do not pile up entries.
			resourcesContainer.removeAllChilds();
			for (int i = 0; i < notEnoughResources.Count; i++)
			{
				var resource = Instantiate(ResourcePrototype);
				resource.Resource = notEnoughResources[i];
				resource.transform.SetParent(resourcesContainer, false);
				// A hint click runs cancel first, which closes this dialog and notifies the
				// context, and then hides whatever dialog is on top of DialogStack.
				resource.onHintClick += cancel;
				resource.onHintClick += hideLastDialog;
			}

			this.context = context;
			this.notEnoughResources = notEnoughResources;
			Price.Resource = notEnoughResources.ToGold;

			refreshBuyButtonOnCoins();
		}

		public void buy()
		{
			try
			{
				hide();
				if (notEnoughCoins == null) {
					worldController.buyResourcesForGold(notEnoughResources);
					if (context != null) {
						context.resourcesForGoldBought();
						context = null;
					}
				} else {
					if (context != null) {
						context.resourcesForGoldCanceled();
						context = null;
					}
					buyCurrencyUIController.display(BuyCurrencyUIControllerMode.Coin);
				}
			}
			catch (UserControllerResourceException e)
			{
				// Resource failures are logged and not rethrown; if the purchase throws, the
				// context is neither notified nor cleared.
				LogException(e);
			}
		}

		public void cancel()
		{
			if (context != null) {
				context.resourcesForGoldCanceled();
				context = null;
			}
			hide();
		}

		public void hideLastDialog()
		{
			if (DialogStack.count > 0)
			{
				DialogStack.peek().hide();
			}
		}

	}
}
