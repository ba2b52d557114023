/*
 * Base for hints about getting a rare from garbage. It focuses on an active garbage object whose
 * resource is a rare of the subclass's type, regardless of kind, lock or remaining amount. When
 * none exists, it opens the Special shop tab at the subclass's kind. CanPerform keeps the base
 * check.
 */
using System;
using Models;
using Shop;
using IoC;
using UnityDI;
using UIControllers;

namespace Controllers
{
    public abstract class QuestHintHaveRareFromGarbage : QuestHintFindObject<GarbageController>
    {
        [Dependency]
        public IShopController ShopUIController { private get; set; }

        public QuestHintHaveRareFromGarbage(Models.QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        protected abstract RareType SuitableRareType { get; }

        protected abstract string ShopSpecialKind { get; }

        protected override bool isCandidateSuitable(GarbageController candidate)
        {
            // Requires every candidate's Resource to be a Rare, since the cast result is
            // dereferenced directly.
            return (candidate.Model.Resource as Rare).Type == SuitableRareType;
        }

        protected override void noSuitableCandidatesHandler(GarbageController[] candidates)
        {
            displayShop();
        }

        private void displayShop()
        {
            ShopUIController.display(ShopTabType.Special, ShopSpecialKind, true);
        }
    }
}
