/*
 * Drives the shop dialog. It builds a cached shop view model from a data provider, picks the open
 * tab, hands the model to the view and clears new-item notifications for the shown tab. Opening
 * from the button or from display always rebuilds the cache, tab clicks reuse it, and hide clears
 * it. The type of the last shown tab survives hiding, so the shop button reopens that tab. When
 * asked for an item kind, it scrolls to the first matching item one frame later and can point a
 * tutorial arrow at it.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UIControllers;
using Lazy;
using Shop.Notifications;
using Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Controllers;

namespace Shop
{
    public class ShopController : LoggableBehaviour, IShopController
    {
        public ShopView view;
        private IShopDataProvider dataProvider;
        private ShopViewModel cachedShopViewModel;
        /// <summary>
        /// Null until a tab has been shown; after that it keeps the last shown tab type, even after
        /// hide.
        /// </summary>
        private ShopTabType? lastTabType;

        private LazyDependency<TutorialArrowForUIElemsUIController> _tutorialArrowForUIElemsUIController 
            = new LazyDependency<TutorialArrowForUIElemsUIController>();
        protected TutorialArrowForUIElemsUIController tutorialArrowForUIElemsUIController
        {
            get {
                return _tutorialArrowForUIElemsUIController.Force;
            }
        }

        private LazyDependency<ShopNewItemsNotificationController> _shopNewItemsNotificationController 
            = new LazyDependency<ShopNewItemsNotificationController>();
        protected ShopNewItemsNotificationController shopNewItemsNotificationController
        {
            get {
                return _shopNewItemsNotificationController.Force;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            IoC.IoCContainer.RegisterInstance(this);
            IoC.IoCContainer.RegisterInstance<IShopController>(this);
            this.dataProvider = new ShopDataProvider();
            // The view calls back into onViewForeground, which rebuilds and redisplays the open
            // tab.
            this.view.onForeground = onViewForeground;
        }

        /// <summary>
        /// A null argument keeps the cached model's own opened tab, while a given tab replaces it.
        /// The tab is then reported as viewed, which clears its stored unwatched flag, and the
        /// badges on it and on its items are hidden in the cached model.
        /// </summary>
        private void displayView(ShopTabViewModel openedTabViewModel)
        {
            if (this.view.OnTabClick == null)
            {
                this.view.OnTabClick = onTabClick;
            }

            // A default model means hide or a reopen has reset the cache, so it is rebuilt before
            // use.
            if (Equals(this.cachedShopViewModel, default(ShopViewModel)))
            {
                this.refreshCachedShopViewModel();
            }

            if (openedTabViewModel != null)
            {
                cachedShopViewModel.openedTab = openedTabViewModel;
            }

            this.lastTabType = cachedShopViewModel.openedTab.type;

            this.view.display(cachedShopViewModel);

            this.shopNewItemsNotificationController.tabViewed(lastTabType.Value);
            this.hideNotificationInActiveTab();
            this.hideNotificationsInItems();
        }

        private void hideNotificationInActiveTab()
        {
            this.cachedShopViewModel.openedTab.displayNotification = false;
            this.view.activeTab.notificationIcon.gameObject.SetActive(false);
        }

        private void hideNotificationsInItems()
        {
            foreach (ShopItemViewModel itemViewModel in this.cachedShopViewModel.openedTab.itemViewModels)
            {
                itemViewModel.displayNotification = false;
            }
        }

        public void onShopButtonClick()
        {
            this.resetCachedShopViewModel();
            this.refreshCachedShopViewModel();

            ShopTabViewModel openedTabViewModel = null;
            if (lastTabType != null)
            {
                // If the remembered tab type is not in the fresh tab list, Find returns null and
                // the provider's own opened tab is used.
                openedTabViewModel = this.cachedShopViewModel.tabs
                    .Find(t => t.type == lastTabType.Value);
            }

            this.displayView(openedTabViewModel);
        }

        public void onTabClick(ShopTabView tab)
        {
            this.hideHintElems();

            this.resetItemsScroll();

            this.displayView(tab.viewModel);
        }

        void OnDisable()
        {
            this.hideHintElems();
        }

        public void hide()
        {
            // force reset ui for visual feedback
            this.resetCachedShopViewModel();
            this.view.hide();
        }

        private void refreshCachedShopViewModel()
        {
            this.cachedShopViewModel = this.dataProvider.getShopViewModel();
        }

        private void resetCachedShopViewModel()
        {
            this.cachedShopViewModel = default(ShopViewModel);
        }

        #region IShopController implementation

        public ScrollRect _Scroll { get { 
                return this.view.scroll;
            } }

        public RectTransform _ItemsRectTransform { get {
                return this.view.itemViewsContainer;
            } }
        
        public EventGroup<UIControllers.DialogEventType, Events.Event> _Events { get { 
                return this.view.Events;
            } }

        #endregion

        /// <summary>
        /// use shopView instead
        /// </summary>
        public void toggle()
        {
            if (this.view.Displayed)
            {
                this.hide();
            }
            else
            {
                onShopButtonClick();
            }
        }

        /// <summary>
        /// kind may be null or empty to just open the tab. If tabType is not found, the provider's
        /// default opened tab is shown.
        /// </summary>
        public void display(ShopTabType tabType, string kind, bool showHint = false)
        {
            this.resetCachedShopViewModel();
            this.refreshCachedShopViewModel();

            ShopTabViewModel openedTabViewModel = this.cachedShopViewModel.tabs.Find(t => t.type == tabType);

            if (!string.IsNullOrEmpty(kind))
            {
                // The scroll is reset before display, so the later alignment starts from the top
                // of the list.
                this.resetItemsScroll();
            }

            this.displayView(openedTabViewModel);

            if (!string.IsNullOrEmpty(kind))
            {
                // Picks the first item view, in hierarchy order, whose purchasable model has the
                // requested kind; views without such a model are skipped.
                ShopItemView firstDraggableItemUIController = System.Array.Find(this._ItemsRectTransform.GetComponentsInChildren<ShopItemView>(), shopItemUIController => 
                    shopItemUIController.getModel<Models.PurchasableObjectGeneralModel>() != null &&
                    shopItemUIController.getModel<Models.PurchasableObjectGeneralModel>().Kind == kind);
                if (firstDraggableItemUIController != null)
                {
                    Component showArrowOnComponent = null;
                    // The arrow targets the lock message when it is showing and the item icon
                    // otherwise; with showHint false, no arrow is shown.
                    if (showHint)
                    {
                        if (firstDraggableItemUIController.lockMessage.IsActive())
                        {
                            showArrowOnComponent = firstDraggableItemUIController.lockMessage;
                        }
                        else
                        {
                            showArrowOnComponent = firstDraggableItemUIController.icon;
                        }
                    }
                    StartCoroutine(this.lateAlignItems(firstDraggableItemUIController.transform as RectTransform, showArrowOnComponent));
                }
            }
        }

        private void resetItemsScroll()
        {
            this._ItemsRectTransform.anchoredPosition = new Vector2(this._ItemsRectTransform.anchoredPosition.x, 0);
        }

        IEnumerator lateAlignItems(RectTransform firstDraggableItemTransform, Component showArrowOnComponent = null)
        {
            // Waits one frame before reading item positions; if the item is gone by then, the list
            // returns to the top.
            yield return null;

            if (firstDraggableItemTransform == null)
            {
                this.resetItemsScroll();
            }
            else
            {
                // Scrolls so the item sits at the top, clamped by content height minus scroll
                // viewport height. For example, an item at y -600 with content 1000 and viewport
                // 300 gives min(600, 700) = 600. An item at -900 gives 700, so the list never
                // scrolls past its end.
                this._ItemsRectTransform.anchoredPosition = new Vector2(this._ItemsRectTransform.anchoredPosition.x, 
                    Mathf.Min(-firstDraggableItemTransform.anchoredPosition.y, this._ItemsRectTransform.rect.height - (this._Scroll.transform as RectTransform).rect.height));
            }

            if (showArrowOnComponent != null)
            {
                this.tutorialArrowForUIElemsUIController.display(showArrowOnComponent);
            }
        }

        public void OnScrollBeginDrag(BaseEventData data)
        {
            this.hideHintElems();
        }

        private void hideHintElems()
        {
            if (this.tutorialArrowForUIElemsUIController != null)
            {
                this.tutorialArrowForUIElemsUIController.hide();
            }
        }

        void onViewForeground()
        {
            // Redisplays the open tab from a freshly rebuilt model with no item kind, so no
            // scrolling or arrow follows.
            var tabType = this.cachedShopViewModel.openedTab.type;
            display(tabType, null);
        }
    }
}
