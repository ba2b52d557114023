/*
 * Fills the shop dialog's scrolling list for the selected tab with pooled item rows, and reads
 * counts and limits from the world to do so. Opening the dialog, switching tabs or returning to
 * the foreground all go through createItemsDependingOnTab. For the four model tabs it sorts the
 * models and hands them to a coroutine that sets each row's state, count and background, repaints
 * the rows and, a frame later, scrolls to the first draggable row. The Special tab builds
 * fertilizer rows and selected rare rows directly. Each itemsPool.get call is bracketed by
 * initializeDisplayLoop and finalizeDisplayLoop, and showing the dialog pushes this class's
 * gesture delegate while hiding pops it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lazy;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Models;
using Shop;
using UnityEngine.EventSystems;
using Logger = Controllers.Logger;

namespace UIControllers
{
    public class ShopUIController : PlanetViewDialogUIController,
                                    IShopController
    {
        private Lazy.LazyDependency<Models.ModelsDirectory>                   _modelsDirectory                   = new Lazy.LazyDependency<Models.ModelsDirectory>();
        private Lazy.LazyDependency<Controllers.GesturesBankController>       _gesturesBankController            = new Lazy.LazyDependency<Controllers.GesturesBankController>();
        private Lazy.LazyDependency<Controllers.WorldController>              _worldController                   = new Lazy.LazyDependency<Controllers.WorldController>();
        private Lazy.LazyDependency<Controllers.LocalizationController>       _localizationController            = new Lazy.LazyDependency<Controllers.LocalizationController>();
        private Lazy.LazyDependency<TutorialArrowForUIElemsUIController>      _tutorialArrowForUIElemsUIController      = new Lazy.LazyDependency<TutorialArrowForUIElemsUIController>();
        private Lazy.LazyDependency<Controllers.UserController>               _userController                           = new Lazy.LazyDependency<Controllers.UserController>(canBeNull: true);

        /// <summary>
        /// Created in Awake, so every call that builds rows must come after Awake has run.
        /// </summary>
        private ShopItemsPool itemsPool;

        public ScrollRect          Scroll;
        public RectTransform       ItemsRectTransform;
        public VerticalLayoutGroup ItemsVerticalGroup;
        public ShopItemUIController ItemPrototype;

        public ShopTabUIController ActiveTab;

        public RectTransform DragHint;

        /// <summary>
        /// Kinds of rare models shown on the Special tab, matched to Kind by exact string
        /// comparison; it must be assigned before that tab is built, because Array.Exists throws on
        /// a null array.
        /// </summary>
        public string[]      SpecialRares;

        protected Models.ModelsDirectory modelsDirectory
        {
            get { return _modelsDirectory.Force; }
        }

        protected Controllers.GesturesBankController gesturesBankController
        {
            get { return _gesturesBankController.Force; }
        }

        protected Controllers.WorldController worldController
        {
            get { return _worldController.Force; }
        }

        protected Controllers.LocalizationController localizationController
        {
            get { return _localizationController.Force; }
        }

        protected TutorialArrowForUIElemsUIController tutorialArrowForUIElemsUIController
        {
            get { return _tutorialArrowForUIElemsUIController.Force; }
        }

        protected Controllers.UserController         userController
        {
            get { return _userController.Force; }
        }

        /// <summary>
        /// These underscore-named accessors return the same inspector-assigned objects and the
        /// Events group, not copies.
        /// </summary>
        public RectTransform _ItemsRectTransform
        {
            get { return ItemsRectTransform; }
        }

        public ScrollRect _Scroll
        {
            get { return Scroll; }
        }

        public Events.EventGroup<DialogEventType, Events.Event> _Events
        {
            get { return Events; }
        }

        protected override void Awake()
        {
            base.Awake();

            // Registers this instance so other code can resolve the shop from the IoC container;
            // the pool receives the controller itself in its constructor.
            IoC.IoCContainer.RegisterInstance(this);

            itemsPool = new ShopItemsPool(this);
        }

        protected override void actuallyDisplayed()
        {
            base.actuallyDisplayed();

            // The selected tab's button is made non-interactable to mark it as selected; with no
            // tab chosen, no rows are built.
            if (ActiveTab != null)
            {
                ActiveTab.GetComponent<Button>().interactable = false;
                createItemsDependingOnTab(false);
            }
            
            DragHint.gameObject
                    .SetActive(false);

            // The delegate is pushed only when it is not already on top, so displaying again while
            // shown does not stack it; hide pops one entry.
            if (gesturesBankController.peekDelegate() != ShopUIControllerGestureDeleate.Instance)
            {
                gesturesBankController.pushDelegate(ShopUIControllerGestureDeleate.Instance);
            }
        }

        public void display(ShopTabType tabType)
        {
            // The old tab's button is re-enabled before ActiveTab is replaced, since afterwards it
            // can no longer be reached.
            resetCurrentActiveTab();

            // Inactive tabs are searched too; if none matches, ActiveTab becomes null and
            // createItemsDependingOnTab returns without building.
            ActiveTab = Array.Find(GetComponentsInChildren<ShopTabUIController>(true), shopTabUIController => shopTabUIController.TabType == tabType);

            display();
        }

        public void display(ShopTabType tabType, string kind, bool showHint = false)
        {
            display(tabType);

            // Only active rows under the content are searched, matched by the model's Kind; with
            // no match, nothing scrolls and no hint appears.
            var item = Array.Find(ItemsRectTransform.GetComponentsInChildren<ShopItemUIController>(), shopItemUIController => shopItemUIController.getModel<PurchasableObjectGeneralModel>().Kind == kind);
            if (item != null)
            {
                UnityEngine.Component showHintOnComponent = null;
                if (showHint)
                {
                    showHintOnComponent = item.Icon;
                }
                // A frame later this scrolls the matched row to the top and, when showHint is set,
                // points the tutorial arrow at the row's icon.
                StartCoroutine(lateAlignItems(item.transform as RectTransform, showHintOnComponent));
            }
        }

        public override void hide()
        {
            // Guarded by Displayed, so a second hide does not pop the gesture delegate stack
            // again.
            if (Displayed)
            {
                base.hide();

                gesturesBankController.popDelegate();

                hideHintElems();
            }
        }


        public void OnScrollBeginDrag(BaseEventData data)
        {
            hideHintElems();
        }

        private void hideHintElems()
        {
            if (tutorialArrowForUIElemsUIController != null)
            {
                tutorialArrowForUIElemsUIController.hide();
            }
        }


        private IEnumerator lateAlignItems(RectTransform firstDraggableItemTransform, UnityEngine.Component showArrowOnComponent = null)
        {
            // Waits one frame so the layout group has positioned the rows before their anchored
            // positions are read.
            yield return null;

            if (firstDraggableItemTransform == null)
            {
                ItemsRectTransform.anchoredPosition = new Vector2(ItemsRectTransform.anchoredPosition.x,
                                                                  0.0f);
            }
            else
            {
                // Negating the row's y gives the offset that brings the row to the top, and the
                // minimum caps it at content height minus scroll view height. Example: a row at y
                // -900 with content 1200 tall and a scroll view 500 tall gives min(900, 700) =
                // 700, so the list stops at its end with the row visible lower down.
                ItemsRectTransform.anchoredPosition = new Vector2(ItemsRectTransform.anchoredPosition.x,
                                                                  Mathf.Min(-firstDraggableItemTransform.anchoredPosition.y,
                                                                            ItemsRectTransform.rect.height - (Scroll.transform as RectTransform).rect.height));
            }

            if (showArrowOnComponent != null)
            {
                tutorialArrowForUIElemsUIController.display(showArrowOnComponent);
            }
        }

        private IEnumerator lateAlignSpecialItems()
        {
            yield return null;
            // A normalized position of 1 is the top of the list; the one-frame wait before it lets
            // the layout settle.
            Scroll.verticalNormalizedPosition = 1.0f;
        }

        private IEnumerator createItemsCoroutine<T>(List<T> generalModels, Controllers.IPurchasableObjectController[] objectControllers)
            where T : PurchasableObjectGeneralModel
        {
            // A null list builds nothing and skips the pool loop, the repaint and the alignment.
            if (generalModels == null)
                yield break;

            ShopItemUIController item                    = null;
            ShopItemUIController firstDraggableItem      = null;


            itemsPool.initializeDisplayLoop();
            for (var i = 0; i < generalModels.Count; i++)
            {
                var generalModel                         = generalModels[i];
                // Hidden models take no row from the pool.
                if (!generalModel.DisplayInShop)
                    continue;

                item = itemsPool.get();

                item.setModel(generalModel, objectControllers);

                // Counts come from the same objectControllers snapshot that was used for sorting,
                // so counts and states agree.
                var currentQuantity                      = worldController.getObjectsNumber(generalModel.Kind, objectControllers);
                LevelQuantityLimitModel currentLimit                       = ShopItemStateHelper.getCurrentLimit(generalModel);
                ShopItemState           st                          = ShopItemStateHelper.getItemState(generalModel, currentLimit, objectControllers);

                if (st == ShopItemState.DraggableInfinite)
                {
                    item.State = ShopItemState.DraggableInfinite;
                }
                else if (st == ShopItemState.Locked)
                {
                    item.State                           = ShopItemState.Locked;
                    // Locked rows show the localized level_required string, a space and the
                    // limit's level; no count is written.
                    item.Description.RawText             = localizationController["level_required"] + " " + currentLimit.Level;
                }
                else
                {
                    // Limited rows show owned over allowed; for example, 2 owned against a limit
                    // of 5 gives "2/5".
                    item.Amount.text        = string.Format("{0}/{1}", currentQuantity, currentLimit.Quantity);

                    if (st == ShopItemState.Complete)
                    {
                        item.State          = ShopItemState.Complete;
                    }
                    else
                    {
                        // Only the first draggable row in sorted order is remembered, and the list
                        // is scrolled to it after the loop.
                        if (firstDraggableItem == null)
                        {
                            firstDraggableItem      = item;
                        }

                        item.State          = ShopItemState.Draggable;
                    }
                }

                var goldPrice               = false;
                // The gold background is chosen if any price entry is Gold, whatever other
                // currencies the price also has.
                foreach (var price in generalModel.Price)
                {
                    if ((price is Gold))
                    {
                        goldPrice                           = true;
                        break;
                    }
                }
                item.refreshBackgroundColor(goldPrice ? item.GoldColorForIconBackground : item.BaseColorForIconBackground);
            }
            itemsPool.finalizeDisplayLoop();

            // The repaint runs once, after all rows are set, on the first RowPainter found under
            // this dialog.
            GetComponentInChildren<RowPainter>().repaint();

            // Waiting on lateAlignItems keeps this coroutine alive until the list is aligned; with
            // no draggable row, the list goes to the top.
            yield return StartCoroutine(lateAlignItems(firstDraggableItem == null ? null : firstDraggableItem.transform as RectTransform));
        }

        private void createItems<T>(List<T> generalModels)
            where T : PurchasableObjectGeneralModel
        {
            // The purchasable objects are fetched once here and passed to both the sorting and the
            // row building.
            var objectControllers               = worldController.getPurchasableObjects();
            var sortedModels                    = getSortedGeneralModels(generalModels, objectControllers);
            // The coroutine's loop runs synchronously up to its final yield, so rows are filled
            // before StartCoroutine returns and only the alignment is deferred.
            StartCoroutine(createItemsCoroutine(sortedModels, objectControllers));
        }

        private void createSpecialItem
            (
                Models.ISpecialPurchasableItemModel       model
            ) 
        {
            // Rare items get the Special state and no object controllers; both special overloads
            // use the gold background regardless of price.
            var item                    = itemsPool.get();

            item.setModel(model);
            item.State = ShopItemState.Special;
            item.refreshBackgroundColor(item.GoldColorForIconBackground);
        }

        private void createSpecialItem
            (
                Models.PurchasableObjectGeneralModel       model
                , Controllers.IPurchasableObjectController[]     objectControllers
            ) 
        {
            // Fertilizers take the DraggableSpecial state and are set up with the world's object
            // controllers.
            var item                    = itemsPool.get();

            item.setModel(model, objectControllers);
            item.State                  = ShopItemState.DraggableSpecial;
            item.refreshBackgroundColor(item.GoldColorForIconBackground);
        }

        private void createItemsDependingOnTab(bool clean)
        {
            if (ActiveTab == null)
                return;

            buildUp.force();
            // Buildings, Animals, Plants and Decor go through createItems; any other tab type
            // builds nothing and leaves the current rows in place.
            switch (ActiveTab.TabType)
            {
            case ShopTabType.Buildings:
                createItems(modelsDirectory.Buildings);
                break;
            case ShopTabType.Animals:
                createItems(modelsDirectory.Animals);
                break;
            case ShopTabType.Plants:
                createItems(modelsDirectory.Seedbeds);
                break;
            case ShopTabType.Decor:
                createItems(modelsDirectory.Decor);
                break;
            case ShopTabType.Special:
                // Special rows are built synchronously, without DisplayInShop filtering or
                // sorting: all fertilizers first, then the rares whose Kind is listed in
                // SpecialRares, in directory order.
                itemsPool.initializeDisplayLoop();
                var objectControllers               = worldController.getPurchasableObjects();
                modelsDirectory.Fertilizers.ForEach(fertilizerGeneralInfo => createSpecialItem(fertilizerGeneralInfo, objectControllers));
                modelsDirectory.Rares.FindAll(rareGeneralInfo => Array.Exists(SpecialRares, specialRareKind => specialRareKind == rareGeneralInfo.Kind)).ForEach(rareGeneralInfo => createSpecialItem(rareGeneralInfo));
                itemsPool.finalizeDisplayLoop();

                GetComponentInChildren<RowPainter>().repaint();

                // Scrolls to the top a frame later instead of to a draggable row.
                StartCoroutine(lateAlignSpecialItems());

                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Performs a stable partition: every non-Complete model comes first and every Complete
        /// model after, with each group keeping its input order. nextFreeCompleteIndex always
        /// equals the list's last index, so Complete models are appended, while the others are
        /// inserted at the end of the first group. Example: the sequence C1, D1, C2, D2 builds
        /// [C1], then [D1, C1], then [D1, C1, C2], then [D1, D2, C1, C2].
        /// </summary>
        private List<T> getSortedGeneralModels<T>(List<T> generalModels, Controllers.IPurchasableObjectController[] objectControllers)
            where T : PurchasableObjectGeneralModel  
        {
            var retvalue                = new List<T>();

            var nextFreeIndex           = -1;
            var nextFreeCompleteIndex   = -1;

            foreach (T item in generalModels)
            {
                var currentLimit        = ShopItemStateHelper.getCurrentLimit(item);
                var st                  = ShopItemStateHelper.getItemState(item, currentLimit, objectControllers);
                switch (st)
                {
                    case ShopItemState.Complete:
                        nextFreeCompleteIndex += 1;
                        retvalue.Insert(nextFreeCompleteIndex, item);
                        break;
                    default:
                        nextFreeIndex += 1;
                        retvalue.Insert(nextFreeIndex, item);
                        nextFreeCompleteIndex += 1;
                        break;
                }
            }

            return retvalue;
        }

        private void resetCurrentActiveTab()
        {
            if (ActiveTab != null)
            {
                ActiveTab.GetComponent<Button>().interactable = true;
            }
        }

        public void tabClick(ShopTabUIController tab)
        {
            resetCurrentActiveTab();

            ActiveTab = tab;
            // With the previous tab made clickable again, the new tab is marked as selected before
            // its rows are rebuilt.
            ActiveTab.GetComponent<Button>().interactable = false;

            createItemsDependingOnTab(true);

            hideHintElems();
        }

        public override void OnForeground()
        {
            base.OnForeground();
            // Rebuilds the rows on returning to the foreground, so counts and states reflect world
            // changes made in the meantime.
            createItemsDependingOnTab(true);
        }

        protected override Controllers.GesturesContext GesturesContext
        {
            // Resolved from the IoC container on every read rather than cached.
            get { return IoC.IoCContainer.Resolve<Controllers.ObjectPurchaseGesturesContext>(); }
        }

        private IEnumerator internalDragHint(ShopItemUIController item)
        {
            // The hint appears after a 0.15 s delay, stays for 0.8 s and then hides, about 0.95 s
            // in all.
            yield return new WaitForSeconds(0.15f);

            DragHint.gameObject
                    .SetActive(true);

            var parentBackup            = DragHint.parent;
            // Parenting under the icon background without keeping world position, then zeroing
            // anchoredPosition, places the hint at that icon. Moving it back with
            // worldPositionStays true keeps it there on screen while it returns to its own parent.
            DragHint.SetParent(item.IconBackground.transform
                               , worldPositionStays: false);
            DragHint.anchoredPosition   = Vector2.zero;
            DragHint.SetParent(parentBackup
                               , worldPositionStays: true);

            var dragHintAnimator        = DragHint.GetComponentInChildren<Animator>();
            // Restarts the current state of layer 0 from its beginning, and Update(0) applies that
            // first pose at once, so no old frame shows.
            dragHintAnimator.Play(dragHintAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash
                                  , 0
                                  , 0.0f);
            dragHintAnimator
                .Update(0.0f);

            yield return new WaitForSeconds(0.8f);

            DragHint.gameObject
                    .SetActive(false);
        }

        public void dragHint(ShopItemUIController item)
        {
            // Stopping all coroutines cancels any earlier hint so only one runs, but it also
            // cancels any pending lateAlignItems or lateAlignSpecialItems on this component.
            StopAllCoroutines();
            StartCoroutine(internalDragHint(item));
        }
    }

}
