/*
 * Points the camera at a seedbed for the quest's plant. Predicates are tried in order: ripe with
 * the needed plant, then under crops with that plant, then any active seedbed. ShortDesc runs the
 * same search, picks a random suitable seedbed, stores it so a later run focuses on that same one,
 * and chooses the label from its state. A buy-seedbed hint runs only when no active seedbed exists
 * at all, since the last predicate accepts everything.
 */
using System;
using Models;

namespace Controllers
{
    public class QuestHintHarvestPlant : QuestHintFindObject<SeedbedController>
    {
        public QuestHintHarvestPlant(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
            // Added after the base entry, which is this class's ripe check, so ripe seedbeds take
            // precedence over growing ones.
            predicates.Add(isCandidateUnderTheCrops);
            // Final fallback: it accepts every active seedbed, whatever its plant or state, for
            // example an OutOfCrops one.
            predicates.Add(candidate =>
            {
                return true;
            });
        }

        public QuestHintHarvestPlant(string kind) : base(kind)
        {
            predicates.Add(isCandidateUnderTheCrops);
            predicates.Add(candidate =>
            {
                return true;
            });
        }

        private bool isSeedbedWithNeededPlant(SeedbedController candidate)
        {
            // Matches on the kind of the seedbed's Producer, not on the seedbed's own kind.
            return candidate.Model.Producer.Kind == Kind;
        }

        protected override bool isCandidateSuitable(SeedbedController candidate)
        {
            return candidate.Model.State == SeedbedState.Ripe && isSeedbedWithNeededPlant(candidate);
        }

        protected bool isCandidateUnderTheCrops(SeedbedController candidate)
        {
            return candidate.Model.State == SeedbedState.UnderCrops && isSeedbedWithNeededPlant(candidate);
        }

        public override string ShortDesc
        {
            get
            {
                SeedbedController[] suitableCandidates = getSuitableCandidates();
                if (suitableCandidates.Length > 0)
                {
                    // Stored so that run focuses on the seedbed this label describes, rather than
                    // on a new random pick.
                    randomSuitableCandidate = suitableCandidates[UnityEngine.Random.Range(0, suitableCandidates.Length)];
                    // Example: if the search fell through to the catch-all and picked an
                    // OutOfCrops bed, the label is "plant_bt"; a ripe or under-crops bed gives
                    // "collect_bt". Any other state falls through to "plant_bt".
                    switch (randomSuitableCandidate.Model.State)
                    {
                        case SeedbedState.OutOfCrops:
                            return "plant_bt";
                        case SeedbedState.UnderCrops:
                        case SeedbedState.Ripe:
                            return "collect_bt";
                    }
                }
                return "plant_bt";
            }
        }

        public override bool CanPerform
        {
            get
            {
                return true;
            }
        }

        protected override void noSuitableCandidatesHandler(SeedbedController[] candidates)
        {
            base.noSuitableCandidatesHandler(candidates);
            // The buy hint receives SeedbedController.Kind, a member of the class itself, not this
            // hint's plant kind.
            new QuestHintBuySeedbed(SeedbedController.Kind).run();
        }
    }
}
