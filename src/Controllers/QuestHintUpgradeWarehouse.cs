/*
 * Guides the player to a StorageController and then to the warehouse extend button. When the
 * warehouse dialog appears, applyHint points a tutorial arrow at ExtendButton. Closing the dialog
 * or clicking that button counts as the hint being applied and hides the arrow. Each unsubscribe
 * method removes exactly the handlers its paired subscribe method added.
 */
using Events;
using Models;
using UIControllers;
using UnityDI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Controllers
{
    public class QuestHintUpgradeWarehouse : QuestHintFindObjectAndUI<StorageController>
    {
        [Dependency]
        public WarehouseUIController WarehouseUIController
        {
            private get;
            set;
        }

        [Dependency]
        public TutorialArrowForUIElemsUIController TutorialArrowForUIElemsUIController
        {
            private get;
            set;
        }

        public QuestHintUpgradeWarehouse(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        protected override void subscribeApplyHint()
        {
            WarehouseUIController.Events[DialogEventType.DidAppear] += applyHint;
        }

        protected override void unsubscribeApplyHint()
        {
            WarehouseUIController.Events[DialogEventType.DidAppear] -= applyHint;
        }
        
        protected override void subscribeHintApplied()
        {
            WarehouseUIController.Events[DialogEventType.DidDisappear] += hintApplied;
            WarehouseUIController.ExtendButton.onClick.AddListener(hintApplied);
        }

        protected override void unsubscribeHintApplied()
        {
            WarehouseUIController.Events[DialogEventType.DidDisappear] -= hintApplied;
            WarehouseUIController.ExtendButton.onClick.RemoveListener(hintApplied);
        }
      
        protected override void applyHint()
        {
            base.applyHint();

            // The arrow targets the button of the injected WarehouseUIController, so it follows
            // that one dialog instance.
            TutorialArrowForUIElemsUIController.display(WarehouseUIController.ExtendButton);
        }

        protected override void hintApplied()
        {
            base.hintApplied();

            TutorialArrowForUIElemsUIController.hide();
        }
    }//QuestHintUpgradeWarehouse
}
