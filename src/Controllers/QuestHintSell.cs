/*
 * Guides the player to a TraderController and then to an order in the orders dialog. applyHint is
 * subscribed to the dialog appearing. It picks an order and shows the tutorial hand on that
 * order's complete button when the button can be pressed. Otherwise, if the user holds fewer of
 * Kind than the quest needs, it closes the dialog and starts a harvest hint. The dialog
 * disappearing, or a click on the chosen order's complete button, counts as the hint being applied
 * and hides the hand.
 */
using System;
using Events;
using Models;
using UIControllers;
using UnityDI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Controllers
{
    public class QuestHintSell : QuestHintFindObjectAndUI<TraderController>
    {
        [Dependency]
        public OrdersUIController OrdersUIController
        {
            private get;
            set;
        }

        [Dependency]
        public TutorialHandUIController TutorialHandUIController
        {
            private get;
            set;
        }

        [Dependency]
        public UserController UserController
        {
            private get;
            set;
        }

        /// <summary>
        /// Set by findOrderToSuggest on each applyHint. It is null when no order matches Kind; then
        /// no hand is shown and no button listener is added.
        /// </summary>
        private OrderUIController orderToSuggest;

        public QuestHintSell(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        protected override void addPredicates()
        {
            base.addPredicates();

            predicates.Add((candidate) =>
            {
                return candidate is TraderController;
            });
        }

        protected override void subscribeApplyHint()
        {
            OrdersUIController.Events[DialogEventType.DidAppear] += applyHint;
        }

        protected override void unsubscribeApplyHint()
        {
            OrdersUIController.Events[DialogEventType.DidAppear] -= applyHint;
        }

        protected override void subscribeHintApplied()
        {
            OrdersUIController.Events[DialogEventType.DidDisappear] += hintApplied;
            // The button listener depends on the chosen order, so it is attached only when an
            // order was found.
            if (orderToSuggest != null)
            {
                orderToSuggest.CompleteButton.onClick.AddListener(hintApplied);
            }
        }

        protected override void unsubscribeHintApplied()
        {
            OrdersUIController.Events[DialogEventType.DidDisappear] -= hintApplied;
            if (orderToSuggest != null)
            {
                orderToSuggest.CompleteButton.onClick.RemoveListener(hintApplied);
            }
        }

        protected override void applyHint()
        {
            // The order is picked first so that orderToSuggest reflects the orders shown right now
            // before anything else reads it.
            findOrderToSuggest();
            base.applyHint();

            if (orderToSuggest != null)
            {
                if (orderToSuggest.CompleteButton.interactable)
                {
                    TutorialHandUIController.display(orderToSuggest.CompleteButton);
                }
                else
                {
                    // When the button cannot be pressed, the user's stock of Kind is compared with
                    // NeededCount. For example, with NeededCount 5 and Amount 3 the dialog is
                    // closed and a QuestHintHarvestPlant for Kind runs. With Amount 5, or no such
                    // resource, nothing more happens.
                    if (!string.IsNullOrEmpty(Kind))
                    {
                        IResource rare = UserController.getResource(Kind);
                        if (rare != null && rare.Amount < questTargetModel.NeededCount)
                        {
                            OrdersUIController.hide();
                            new QuestHintHarvestPlant(Kind).run();
                        }
                    }
                }
            }
        }

        protected override void hintApplied()
        {
            base.hintApplied();

            TutorialHandUIController.hide();
        }

        private void findOrderToSuggest()
        {
            var orders = OrdersUIController.GetComponentsInChildren<OrderUIController>();

            orderToSuggest = null;
            if (string.IsNullOrEmpty(Kind))
            {
                // With no kind to match, the order is chosen at random from those in the dialog.
                orderToSuggest = orders[UnityEngine.Random.Range(0, orders.Length - 1)];
            }
            else
            {
                // Array.Find returns the first order whose resource kind equals Kind, or null when
                // none does.
                orderToSuggest = Array.Find(orders,
                    testedOrderUIController => testedOrderUIController.getModel().Resource.Kind == Kind);
            }
        }

        public override string ShortDesc
        {
            get
            {
                return "sell_bt";
            }
        }
    }//QuestHintSell
}
