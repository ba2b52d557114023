/*
 * Wood variant of the garbage hint: it counts Tree garbage, so the camera goes to an active,
 * unlocked tree with resource left, labelled "chop_bt". When none exists, the Special shop tab
 * opens at SpecialWoodsGrowKind.
 */
using Models;

namespace Controllers
{
    public class QuestHintDropWood : QuestHintDropGarbage
    {
        public QuestHintDropWood(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        public QuestHintDropWood(string kind) : base(kind)
        {
        }

        /// <summary>
        /// Wood quests are matched against Tree garbage.
        /// </summary>
        protected override GarbageType SuitableType
        {
            get
            {
                return GarbageType.Tree;
            }
        }

        public override string ShortDesc
        {
            get
            {
                return "chop_bt";
            }
        }

        protected override string ShopSpecialKind
        {
            get
            {
                return Shop.ShopSpecialKinds.SpecialWoodsGrowKind;
            }
        }
    }
}
