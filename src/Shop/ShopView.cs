/*
 * Shows the shop dialog by filling pooled tab and item views from a ShopViewModel. display first
 * returns the active tab and item views to their pools. It then lays out one tab view per tab
 * model and one item view per item of the opened tab, in model order, and repaints the row
 * painter. A gesture delegate is pushed while the dialog is shown and popped on hide or before a
 * redisplay, so display and hide calls must stay paired.
 */
using System;
using Controllers;
using IoC;
using Models;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;


namespace Shop
{
	public class ShopView : AbstractDialogViewController<ShopViewModel>
	{
		/// <summary>
		/// Handed to each tab view that has no click handler yet; recycled views keep the handler
		/// they already had.
		/// </summary>
		public TabClick OnTabClick;
		public Action onForeground;


		public RectTransform tabViewsContainer;
        public ShopTabView tabViewPrototype;


        public ScrollRect scroll;
		public RectTransform itemViewsContainer;
		public ShopItemView itemViewPrototype;

		public RectTransform itemsTopSpacer;
		public RectTransform itemsBottomSpacer;


		private GameObjectsPool<ShopTabView> tabViewPool;
		private GameObjectsPool<ShopItemView> itemViewPool;


		public ShopTabView activeTab { get; private set; }



		[Dependency]
		public GesturesBankController GesturesBankController{ private get; set; }

		protected override void Awake()
		{
			base.Awake();

		    // The pools must exist before display runs, because display's first step releases
		    // views into them.
		    tabViewPool = new GameObjectsPool<ShopTabView>(tabViewPrototype);
		    itemViewPool = new GameObjectsPool<ShopItemView>(itemViewPrototype);
		}


		protected override GesturesContext GesturesContext
		{
			get
			{
			    // Resolved from the container on every read rather than cached.
			    return IoCContainer.Resolve<ObjectPurchaseGesturesContext>();
			}
		}

		public override void display(ShopViewModel viewModel)
		{

			releasePoolElems();


			// On a redisplay the delegate pushed by the earlier display is popped first, so
			// repeated displays don't pile up delegates.
			if (Displayed)
			{
				GesturesBankController.popDelegate();
			}
			base.display(viewModel);




		    refreshTabs(viewModel.tabs, viewModel.openedTab);

            refreshItems(viewModel.openedTab.itemViewModels);

		    GetComponentInChildren<UIControllers.RowPainter>().repaint();


			if(GesturesBankController.peekDelegate() != UIControllers.ShopUIControllerGestureDeleate.Instance)
			GesturesBankController.pushDelegate(ShopControllerGestureDeleate.Instance);
		}

	    private void refreshTabs(System.Collections.Generic.List<Shop.ShopTabViewModel> tabs, ShopTabViewModel openedTab)
		{

			for (int i = 0; i < tabs.Count; i++)
			{
				var view = tabViewPool.Get();
				view.active = true;
                view.GetComponent<Button>().interactable = true;

				if (view.transform.parent != tabViewsContainer)
				{
					view.transform.SetParent(tabViewsContainer, false);
				}
				// The sibling index follows the model index, so on-screen tab order matches the
				// list even for reused views.
				view.transform.SetSiblingIndex(i);
				var viewModel = tabs[i];
				view.viewModel = viewModel;
				if (view.OnTabClick == null)
				{
					view.OnTabClick = OnTabClick;
				}

				// openedTab must be non-null here, or Equals throws.
				if (openedTab.Equals(viewModel))
				{
					refreshActiveTab(view);
				}
			}

		}

		private void refreshItems(System.Collections.Generic.List<Shop.ShopItemViewModel> itemViewModels)
		{

			for (int i = 0; i < itemViewModels.Count; i++)
			{
				var view = itemViewPool.Get();
				view.active = true;

				if (view.transform.parent != itemViewsContainer)
				{
					view.transform.SetParent(itemViewsContainer, false);
				}
				view.transform.SetSiblingIndex(i);

				var viewModel = itemViewModels[i];
				view.viewModel = viewModel;
			}

			// The items took indexes 0 to n-1, which pushed the spacers behind them. Moving the
			// top spacer to 0 shifts the items up by one, so three items end at 1–3. The bottom
			// spacer then becomes the container's last child.
			itemsTopSpacer.transform.SetSiblingIndex(0);
			itemsBottomSpacer.transform.SetSiblingIndex(itemViewsContainer.childCount - 1);
		}

		private void refreshActiveTab(ShopTabView currentTab)
		{
			if (activeTab == null)
			{
				activeTab = currentTab;
			}
		    else
		    {
                // The previous tab is made clickable again before the new one is disabled, so only
                // the opened tab's button ends up non-interactable.
                activeTab.GetComponent<Button>().interactable = true;
			    activeTab = currentTab;
		    }

            activeTab.GetComponent<Button>().interactable = false;
		}

		public override void hide()
		{
			// Hiding a dialog that isn't displayed does nothing, so a second hide doesn't pop
			// another delegate.
			if (Displayed)
			{
				base.hide();

				GesturesBankController.popDelegate();

				releasePoolElems();
			}
		}

		public override void OnForeground()
		{
			base.OnForeground();

			if (onForeground != null)
			{
				onForeground();
			}
		}


		private void releasePoolElems()
		{
			var tabsToRelease = GetComponentsInChildren<ShopTabView>(true);
			foreach (var tabView in tabsToRelease)
			{
				// The search includes inactive children, but only active views are released.
				if (tabView.gameObject.activeSelf)
					tabViewPool.Release(tabView);
			}


			var itemsToRelease = GetComponentsInChildren<ShopItemView>(true);

			foreach (var itemView in itemsToRelease)
			{
				if (itemView.gameObject.activeSelf)
					itemViewPool.Release(itemView);
			}
		}
	}
}
