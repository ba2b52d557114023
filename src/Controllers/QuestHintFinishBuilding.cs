/*
 * Points the camera at a building of the quest's kind whose state is not Idle. When none exists, a
 * buy-building hint for that kind runs instead, so CanPerform is always true; the label is
 * "build_bt".
 */
using Models;

namespace Controllers
{
    public class QuestHintFinishBuilding : QuestHintFindObject<BuildingController>
    {
        public QuestHintFinishBuilding(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        public QuestHintFinishBuilding(string kind) : base(kind)
        {
        }

        protected override bool isCandidateSuitable(BuildingController candidate)
        {
            // Idle buildings are skipped; any other state qualifies.
            return base.isCandidateSuitable(candidate) && candidate.Model.State != BuildingState.Idle;
        }

        protected override void noSuitableCandidatesHandler(BuildingController[] candidates)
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
