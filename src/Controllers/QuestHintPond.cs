/*
 * Quest hint aimed at an IPondController object built from an object kind. After the base run it
 * stores the given fish kind in FishingController.fishForSelectAfterDisplay. Its
 * candidatePredicate always returns true, so it adds no filter of its own beyond the base
 * predicates.
 */
using System;
using Models;
using UnityDI;

namespace Controllers
{
    public class QuestHintPond : QuestHintFindObject<IPondController>
    {
        [Dependency]
        public FishingController FishingController {
            private get;
            set;
        }

		private string fishKind;

        public QuestHintPond(string objKind, string fishKind) : base(objKind)
        {
			this.fishKind = fishKind;
        }

        protected override void addPredicates()
        {
            base.addPredicates();

            predicates.Add((candidate) =>
            {
                return candidate is IPondController;
            });
        }

        protected override Predicate<IPondController> candidatePredicate
        {
            get
            {
                return (controller) =>
                {
                    return true;
                };
            }
        }

        public override void run()
        {
            base.run();

			// This is assigned after base.run(). fishKind may be null, as the factory's
			// craftFishingHint passes, and then null is stored.
			FishingController.fishForSelectAfterDisplay = fishKind;
        }
    }
}
