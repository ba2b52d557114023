/*
 * Stone variant of the rare-from-garbage hint: it looks for garbage yielding a Stone rare,
 * labelled "clean_bt", and otherwise opens the Special shop tab at SpecialStonesGrowKind.
 */
using Models;

namespace Controllers
{
    public class QuestHintHaveStone : QuestHintHaveRareFromGarbage
    {
        public QuestHintHaveStone(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        protected override RareType SuitableRareType
        {
            get
            {
                return RareType.Stone;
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
