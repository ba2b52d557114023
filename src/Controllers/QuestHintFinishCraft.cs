/*
 * Crafter counterpart of the finish-building hint: it focuses on a crafter of the quest's kind
 * that is not Idle, or else runs a buy-building hint for that kind. CanPerform is always true and
 * the label is "build_bt". QuestHintMakeRare uses it as its fallback.
 */
using Models;

namespace Controllers
{
    public class QuestHintFinishCraft : QuestHintFindObject<CrafterController>
    {
        public QuestHintFinishCraft(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        public QuestHintFinishCraft(string kind) : base(kind)
        {
        }

        protected override bool isCandidateSuitable(CrafterController candidate)
        {
            // Idle crafters are skipped, which is the reverse of QuestHintMakeRare, where only
            // Idle crafters qualify.
            return base.isCandidateSuitable(candidate) && candidate.Model.State != BuildingState.Idle;
        }

        protected override void noSuitableCandidatesHandler(CrafterController[] candidates)
        {
            new QuestHintBuyBuilding(Kind).run();
        }

        public override bool CanPerform
        {
            get
            {
                return true;
            }
        }

        public override string ShortDesc
        {
            get
            {
                return "build_bt";
            }
        }
    }
}
