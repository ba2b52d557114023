/*
 * Wood variant of the rare-from-garbage hint: it looks for garbage yielding a Wood rare, labelled
 * "chop_bt", and otherwise opens the Special shop tab at SpecialWoodsGrowKind.
 */
using Models;

namespace Controllers
{
    public class QuestHintHaveWood : QuestHintHaveRareFromGarbage
    {
        public QuestHintHaveWood(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        protected override RareType SuitableRareType
        {
            get
            {
                return RareType.Wood;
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
