/*
 * Points the camera at a pond-thorn object, treating every active one as suitable whatever its
 * kind, and always reports that it can be performed, with the "chop_bt" label.
 */
using Models;

namespace Controllers
{
    public class QuestHintClearPond : QuestHintFindObject<PondThornController>
    {
        public QuestHintClearPond(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        public QuestHintClearPond(string kind) : base(kind)
        {
        }

        /// <summary>
        /// Accepting every candidate replaces the base kind match, so the first predicate already
        /// matches all active pond thorns.
        /// </summary>
        protected override bool isCandidateSuitable(PondThornController candidate)
        {
            return true;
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
                return "chop_bt";
            }
        }
    }
}
