/*
 * A dialog for buying the next warehouse capacity level. On display it rebuilds one price row per
 * upgrade cost resource and shows a gold amount when the user lacks something. It also labels the
 * capacity gain. Confirming asks the warehouse state controller to extend capacity and then closes
 * the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using IoC;
using Lazy;
using UIComponents;
using Controllers;
using Utils;

namespace UIControllers {
    public class WarehouseExtendCapacityUIController : DialogUIController  {
        public RectTransform PriceContainer;
        public Text ExtentLabel;
        public WarehouseExtendCapacityPriceItemUIController PriceItemPrototype;
        public ResourceRendererUIController NotEnoughPrice;

        [UnityDI.Dependency]
        public WarehouseStateController WarehouseStateController { private get; set; }
        [UnityDI.Dependency]
        public UserController UserController { private get; set; }
        protected override void Awake() {
		    base.Awake();
		    IoCContainer.RegisterInstance(this);
	    }
        public override void display() {
            base.display();
            var state = WarehouseStateController.Model;
            // Rows from an earlier display are removed before rebuilding, so rows do not pile up.
            PriceContainer.removeAllChilds();
            foreach (var res in state.UpgradePrice) {
                var item = Instantiate(PriceItemPrototype);
                item.Needed = res;
                // Passing false keeps the prototype's local layout values rather than its world
                // position.
                item.transform.SetParent(PriceContainer, false);
            }
            // A null result means nothing is lacking, so the gold line is hidden.
            var lacks = UserController.calculateNotEnough(state.UpgradePrice);
            if (lacks != null) {
                NotEnoughPrice.gameObject.SetActive(true);
                NotEnoughPrice.Resource = lacks.ToGold;
            } else {
                NotEnoughPrice.gameObject.SetActive(false);
            }
            // A NextLevelCapacity of 150 with a TotalCapacity of 100 shows +50.
            ExtentLabel.text = string.Format("+{0}",state.NextLevelCapacity - state.TotalCapacity);
        }

        public void extendCapacity() {
            WarehouseStateController.extendCapacity();
            hide();
        }
    }
}
