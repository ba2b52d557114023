/*
 * Hints for clearing garbage of one type. A subclass supplies the garbage type and a shop special
 * kind, and the inherited search focuses the camera on a matching object that still has resource
 * and stands in an unlocked location. When no such object exists, the shop opens on its Special
 * tab at that kind instead. The stone variant is defined here as well.
 */
using Models;
using System;
using UIControllers;
using UnityDI;

namespace Controllers
{
    public abstract class QuestHintDropGarbage : QuestHintFindObject<GarbageController>
    {
        [Dependency]
        public IShopController ShopUIController { private get; set; }

        public QuestHintDropGarbage(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        public QuestHintDropGarbage(string kind) : base(kind)
        {
        }

        protected abstract GarbageType SuitableType { get; }

        protected abstract string ShopSpecialKind { get; }

        /// <summary>
        /// All three conditions must hold: the subclass's type, RestResource above zero (so
        /// exhausted piles are skipped), and the object's location, found from its position, not
        /// Locked.
        /// </summary>
        protected override bool isCandidateSuitable(GarbageController candidate)
        {
            return candidate.Model.Type == SuitableType
                && candidate.Model.RestResource > 0
                && !WorldController.getLocation(candidate.Model.Position.Location).Model.Locked;
        }

        /// <summary>
        /// With no match, the player is sent to the shop instead of to an object in the world.
        /// </summary>
        protected override void noSuitableCandidatesHandler(GarbageController[] candidates)
        {
            displayShop();
        }

        private void displayShop()
        {
            ShopUIController.display(ShopTabType.Special, ShopSpecialKind, true);
        }

        /// <summary>
        /// True even when nothing is found, because the shop fallback still gives the player
        /// somewhere to go.
        /// </summary>
        public override bool CanPerform
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Stone variant: it targets GarbageType.Stone, uses the "clean_bt" label and opens the shop at
    /// SpecialStonesGrowKind.
    /// </summary>
    public class QuestHintDropStone : QuestHintDropGarbage
    {
        public QuestHintDropStone(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        public QuestHintDropStone(string kind) : base(kind)
        {
        }

        protected override GarbageType SuitableType
        {
            get
            {
                return GarbageType.Stone;
            }
        }

        public override string ShortDesc
        {
            get
            {
                return "clean_bt";
            }
        }

        protected override string ShopSpecialKind
        {
            get
            {
                return Shop.ShopSpecialKinds.SpecialStonesGrowKind;
            }
        }
    }
}
