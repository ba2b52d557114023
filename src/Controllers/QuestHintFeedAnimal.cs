/*
 * Points the camera at an animal of the quest's kind, trying predicates in the order added until
 * one matches any active animal. If none matches, a buy-animal hint for the same kind runs, and
 * CanPerform stays true so that this fallback is reachable.
 */
using Models;

namespace Controllers
{
    public class QuestHintFeedAnimal : QuestHintFindObject<AnimalController>
    {
        public QuestHintFeedAnimal(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        public QuestHintFeedAnimal(string kind) : base(kind)
        {
        }

        /// <summary>
        /// base.addPredicates puts the plain kind match first. getSuitableCandidates stops at the
        /// first predicate with any match, so the entries added here are consulted only when that
        /// kind match finds nothing.
        /// </summary>
        protected override void addPredicates()
        {
            base.addPredicates();
            predicates.Add(candidate =>
            {
                return isCandidateSuitable(candidate) && candidate.Model.State == AnimalState.Hungry;
            });
            predicates.Add(candidate =>
            {
                return isCandidateSuitable(candidate);
            });
            predicates.Add(candidate =>
            {
                // Matches every active animal when the hint has no kind, for example when Kind is
                // null or "".
                return string.IsNullOrEmpty(this.Kind);
            });
        }

        public override string ShortDesc
        {
            get
            {
                return "feed_bt";
            }
        }

        public override bool CanPerform
        {
            get
            {
                return true;
            }
        }

        protected override void noSuitableCandidatesHandler(AnimalController[] candidates)
        {
            // The base handler does nothing; the buy-animal hint then runs with the same kind.
            base.noSuitableCandidatesHandler(candidates);
            new QuestHintBuyAnimal(this.Kind).run();
        }
    }
}
