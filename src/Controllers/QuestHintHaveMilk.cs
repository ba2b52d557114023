/*
 * Hint for getting milk. It looks up, in the animal catalogue, the first animal whose first reward
 * is a Milk rare, also requiring the rare's kind to match the quest kind when one is set. It then
 * focuses on an active animal of that animal kind, or runs a buy-animal hint for it when none is
 * on the map. The looked-up kind is cached after the first successful lookup.
 */
using Models;
using System;
using UnityDI;

namespace Controllers
{
    public class QuestHintHaveMilk : QuestHintFindObject<AnimalController>
    {
        /// <summary>
        /// Cache for SuitableAnimalKind. It stays null while the lookup finds nothing, so the
        /// lookup repeats on each read.
        /// </summary>
        private string suitableAnimalKind;

        [Dependency]
        public ModelsDirectory ModelsDirectory { private get; set; }

        public QuestHintHaveMilk(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
        }

        protected override bool isCandidateSuitable(AnimalController candidate)
        {
            // The quest kind names the milk rare, not an animal, so candidates are compared with
            // the animal kind derived from it.
            return candidate.Model.Kind == SuitableAnimalKind;
        }

        protected override void noSuitableCandidatesHandler(AnimalController[] candidates)
        {
            base.noSuitableCandidatesHandler(candidates);
            new QuestHintBuyAnimal(SuitableAnimalKind).run();
        }

        private string SuitableAnimalKind
        {
            get
            {
                if(string.IsNullOrEmpty(suitableAnimalKind))
                {
                    AnimalGeneralModel targetAnimal = ModelsDirectory.Animals.Find(testedAnimalGeneralModel =>
                    {
                        // Requires each catalogue animal's Reward to have a first element that is
                        // a Rare. With an empty Kind, any Milk rare matches.
                        return (testedAnimalGeneralModel.Reward[0] as Rare).Type == RareType.Milk
                            && (string.IsNullOrEmpty(Kind) || (testedAnimalGeneralModel.Reward[0] as Rare).Kind == Kind);
                    });
                    if(targetAnimal!=null)
                    {
                        suitableAnimalKind = targetAnimal.Kind;
                    }
                }
                // Null when no catalogue animal matches; both the suitability check and the buy
                // hint then receive null.
                return suitableAnimalKind;
            }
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
                return "collect_bt";
            }
        }
    }
}
