/*
 * Buy hints open the shop on a tab chosen by each subclass, focused on the hint's Kind. Each hint
 * also supplies its own button text key.
 */
using UIControllers;
using UnityDI;
using Models;

namespace Controllers {
    public abstract class QuestHintBuy: QuestHintBase {
        public QuestHintBuy(QuestTargetModel questTargetModel) : base(questTargetModel) {
        }

        public QuestHintBuy(string kind) : base(kind) {
        }

        [Dependency]
        public IShopController ShopUIController {
            protected get; set;
        }

        public override void run() {
            base.run();
            // Opens the shop on the subclass's tab for Kind, after the base run has hidden the
            // quest windows.
            ShopUIController.display(ShopTabType, Kind, true);
        }

        public override string ShortDesc {
            get { return "buy_bt"; }
        }

        abstract protected ShopTabType ShopTabType { get; }
    }

    public class QuestHintBuyAnimal: QuestHintBuy {
        public QuestHintBuyAnimal(QuestTargetModel questTargetModel) : base(questTargetModel) {
        }

        public QuestHintBuyAnimal(string kind) : base(kind) {
        }

        protected override ShopTabType ShopTabType {
            get { return ShopTabType.Animals; }
        }
    }

    public class QuestHintBuyBuilding: QuestHintBuy {
        public QuestHintBuyBuilding(QuestTargetModel questTargerModel) : base(questTargerModel) {            
        }

        public QuestHintBuyBuilding(string kind) : base(kind) {
        }

        override public string ShortDesc {
            get { return "build_bt"; }
        }

        protected override ShopTabType ShopTabType {
            get { return ShopTabType.Buildings; }
        }
    }
}
