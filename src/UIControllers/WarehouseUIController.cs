/*
 * The main warehouse dialog. Displaying it subscribes to resource change events and rebuilds one
 * tile per held warehouse resource with a positive amount. It then refreshes the capacity bar and
 * label and updates the scroll arrows; hiding the dialog unsubscribes. While the dialog is open,
 * each warehouse resource change adds, updates or removes the matching tile and refreshes
 * capacity. The capacity refresh also switches the grid between column and row layouts by tile
 * count. Arrow buttons push the scroll view, and arrow availability is recomputed one frame later,
 * once sizes have settled.
 */
using UnityEngine;
using Time = UnityEngine.Time;
using UnityEngine.UI;
using System.Collections;
using IoC;
using Lazy;
using Models;
using Controllers;
using Utils;

namespace UIControllers {
    public class WarehouseUIController : DialogUIController {
        /// <summary>
        /// The parent of the item tiles; the grid layout switch counts its active children.
        /// </summary>
        public Transform Items;
        public WarehouseItemUIController ItemPrototype;
        public UIComponents.StandardProgressbar CapacityProgressbar;
        public Text CapacityLabel;
        public Button ExtendButton;

        public ScrollRect ScrollRect;
        /// <summary>
        /// The horizontal speed that an arrow button gives the scroll view.
        /// </summary>
        public float ScrollVelocityOnBtn;

        public GridLayoutGroup ItemsGrid;
        /// <summary>
        /// The active tile count above which the grid switches from the column-count constraint to
        /// the row-count one.
        /// </summary>
        public int ViewableCapacityItemsGrid;
        public int FixedColumnCountMode1ItemsGrid;
        public int FixedRowCountMode2ItemsGrid;

        public Button LeftArrowButton;
        public Button RightArrowButton;

        private LazyDependency<WorldController> _worldController = new LazyDependency<WorldController>();
        protected WorldController worldController { get { return _worldController.Force; } }

        private LazyDependency<WarehouseExtendCapacityUIController> _warehouseExtendCapacityUIController = new LazyDependency<WarehouseExtendCapacityUIController>();
        protected WarehouseExtendCapacityUIController warehouseExtendCapacityUIController { get { return _warehouseExtendCapacityUIController.Force; } }

        private LazyDependency<UserController> _userController = new LazyDependency<UserController>(canBeNull : true);
        protected UserController userController { get { return _userController.Force; } }

        private LazyDependency<WarehouseStateController> _warehouseStateController = new LazyDependency<WarehouseStateController>();
        protected WarehouseStateController warehouseStateController { get { return _warehouseStateController.Force; } }

        protected override void Awake() {
            base.Awake();
		    IoC.IoCContainer.RegisterInstance(this);
		}

	    void OnEnable() {
        }

        void OnDisable() {
        }

        public void refreshCapacity() {
            var state = warehouseStateController.Model;
            CapacityLabel.text = string.Format("{0}/{1}", state.Load, state.TotalCapacity);
            // The same free-share ratio as the pop-up indicator: a Load of 80 out of 100 gives
            // 0.2.
            CapacityProgressbar.Percentage = (double)(state.TotalCapacity - state.Load) / state.TotalCapacity;
            // Extend is disabled once the maximum capacity is reached, and the grid constraint
            // then follows the current tile count.
            ExtendButton.interactable = !warehouseStateController.Model.MaxCapacityReached;
            updateConstraintForItemsGrid();
        }

        private void createItemForResource(IResource resource) {
            var item = Instantiate(ItemPrototype);
            item.Resource = resource;
            // Passing false keeps the prototype's local layout values rather than its world
            // position.
            item.transform.SetParent(Items, false);
        }

        private void resourceChanged(IResource resource) {
            if (resource is IWarehouseResource) {
                // Inactive tiles are included in the search.
                var items = Items.GetComponentsInChildren<WarehouseItemUIController>(true);
                // Tiles are matched by resource type through sameTypeAs, not by reference.
                var found = System.Array.Find(items,
                    (WarehouseItemUIController testedItem) => {
                        return testedItem.Resource.sameTypeAs(resource);
                    }
                );
                // There are four cases. No tile and a positive amount creates a tile, a tile and a
                // positive amount updates it, and a tile and zero removes it. No tile and zero
                // changes nothing.
                if (found == null && resource.Amount > 0) {
                    createItemForResource(resource);
                } else if (resource.Amount > 0) {
                    found.Resource = resource;
                } else if (found != null) {
                    // Destroy takes effect only after the current frame. The tile is therefore
                    // deactivated first, which drops it from the active count that refreshCapacity
                    // uses just below.
                    found.gameObject.SetActive(false);
                    GameObject.Destroy(found.gameObject);
                }
                refreshCapacity();
            }
        }

        public override void display() {
            base.display();
            // Subscribed on display and removed in hide, so tiles follow changes only while the
            // dialog is open.
            global::Events.GameEvents.Resource[global::Events.ResourceEventType.Changed] += resourceChanged;
            Items.removeAllChilds();
            // Entries with a zero amount are skipped, just as resourceChanged removes them.
            var enumerator = userController.Model.WarehouseEnumerator;
            while(enumerator.MoveNext()) {
                if (enumerator.Current.Amount > 0) {
                    createItemForResource(enumerator.Current);
                }
            }
            refreshCapacity();
            refreshArrows(ScrollRect.horizontalNormalizedPosition);
        }

        public override void hide() {
            base.hide();
            global::Events.GameEvents.Resource[global::Events.ResourceEventType.Changed] -= resourceChanged;
        }
        public void extendCapacity() {
            warehouseExtendCapacityUIController.display();
        }

        public override void OnBackground() {
            Touchable = false;
        }

        public override void OnForeground() {
            Touchable = true;
        }

        public void onLeftScrollBtnClick() {
            // Moves the position slightly off the right end, then a positive velocity scrolls the
            // content toward the left end.
            if (ScrollRect.horizontalNormalizedPosition > 0.99f) {
                ScrollRect.horizontalNormalizedPosition = 0.99f;
            }
            ScrollRect.velocity = new Vector2(ScrollVelocityOnBtn, 0);
        }

        public void onRightScrollBtnClick() {
            // Mirrors the left button: it nudges the position off the left end, then a negative
            // velocity scrolls toward the right end.
            if (ScrollRect.horizontalNormalizedPosition < 0.01f) {
                ScrollRect.horizontalNormalizedPosition = 0.01f;
            }
            ScrollRect.velocity = new Vector2(-ScrollVelocityOnBtn, 0);
        }

        public void OnScrollValueChanged(Vector2 val) { 
            // The x component is the horizontal normalized position.
            refreshArrows(val.x);
        }

        private IEnumerator lateRefreshArrows(float val) {
            // hack to see delayed values
            yield return null;
            // Both arrows are usable only when the content is wider than the viewport. In that
            // case the left arrow also needs a position above 0 and the right arrow a position
            // below 1. For example, at 0 with wide content, the left arrow is off and the right
            // arrow is on.
            LeftArrowButton.interactable = RightArrowButton.interactable =
                        ScrollRect.content.rect.width > (ScrollRect.transform as RectTransform).rect.width;
            // Clamped because elastic scrolling can report positions outside 0..1.
            val = Mathf.Clamp01(val);
            LeftArrowButton.interactable = LeftArrowButton.interactable && val > 0.0f;
            RightArrowButton.interactable = RightArrowButton.interactable && val < 1.0f;
        }

        private void refreshArrows(float val) {
            StartCoroutine(lateRefreshArrows(val));
        }

        private void updateConstraintForItemsGrid() {
            // Only active tiles count, so a tile deactivated just before its destruction is left
            // out.
            var itemsCount = Items.GetComponentsInChildren<WarehouseItemUIController>(includeInactive: false).Length;
            // With ViewableCapacityItemsGrid at 8, a ninth tile switches a column-constrained grid
            // to FixedRowCount with FixedRowCountMode2ItemsGrid rows. Dropping back to 8 tiles
            // restores FixedColumnCount. Any other constraint is left as it is.
            if (
                    ItemsGrid.constraint == GridLayoutGroup.Constraint.FixedColumnCount 
                    && itemsCount > ViewableCapacityItemsGrid
            ) {
            // Logs the constraint before the change, the tile count, the threshold and the frame
            // number.
            Debug.LogFormat("updateConstraintForItemsGrid {0} {1} {2} {3}", 
                ItemsGrid.constraint, itemsCount, ViewableCapacityItemsGrid, Time.frameCount);
                ItemsGrid.constraint = GridLayoutGroup.Constraint.FixedRowCount;
                ItemsGrid.constraintCount = FixedRowCountMode2ItemsGrid;
            } else if (
                    ItemsGrid.constraint == GridLayoutGroup.Constraint.FixedRowCount 
                    && itemsCount <= ViewableCapacityItemsGrid
            ) {
            Debug.LogFormat("updateConstraintForItemsGrid {0} {1} {2} {3}", 
                ItemsGrid.constraint, itemsCount, ViewableCapacityItemsGrid, Time.frameCount);
                ItemsGrid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                ItemsGrid.constraintCount = FixedColumnCountMode1ItemsGrid;
            }
        }
    }
}
