/*
 * Thorn variant of the garbage hint: it focuses on an active, unlocked thorn that still has
 * resource, under the "chop_bt" label, and otherwise opens the Special shop tab at
 * SpecialThornsGrowKind. It has no kind-string constructor.
 */
using Models;

namespace Controllers
{
    public class QuestHintDropThorn : QuestHintDropGarbage
    {
        public QuestHintDropThorn(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        protected override GarbageType SuitableType
        {
            get
            {
                return GarbageType.Thorn;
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
                return Shop.ShopSpecialKinds.SpecialThornsGrowKind;
            }
        }
    }
}
