/*
 * Hint for crafting a rare. From the craft catalogue it collects the building kind of every recipe
 * whose first product has the quest's kind, then focuses on an Idle crafter of one of those kinds.
 * It also stores the quest kind in CraftUIController.RecipeForSelectAfterDisplay. With no kind
 * set, every active crafter qualifies. If no Idle crafter of the collected kinds exists, a
 * finish-craft hint for the first collected kind runs.
 */
using System.Collections.Generic;
using IoC;
using Models;
using UIControllers;
using UnityDI;

namespace Controllers
{
    public class QuestHintMakeRare : QuestHintFindObject<CrafterController>
    {
        /// <summary>
        /// Filled in the constructor body, after addPredicates has registered isCandidateSuitable.
        /// The predicate only reads the list when the search runs, so the list is ready by then.
        /// </summary>
        private List<string> craftersKinds;
        
        [Dependency]
        public CraftUIController CraftUIController { private get; set; }

        public QuestHintMakeRare(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
            findCrafterKinds();
        }

        public QuestHintMakeRare(string kind) : base(kind)
        {
            findCrafterKinds();
        }

        private List<string> findCrafterKinds()
        {
            craftersKinds = new List<string>();
            if(!string.IsNullOrEmpty(this.Kind))
            {
                // The catalogue is resolved from IoCContainer when the hint is constructed.
                ModelsDirectory modelDirectory = IoCContainer.Resolve<ModelsDirectory>();
                foreach(CraftGeneralModel craftGeneralModel in modelDirectory.Crafts)
                {
                    // Example: two recipes whose first product has the quest kind, built in
                    // buildings A and B, give [A, B]; a building kind that appears in several
                    // recipes is added once per recipe.
                    if(craftGeneralModel.Product[0].Kind == this.Kind)
                    {
                        craftersKinds.Add(craftGeneralModel.BuildingKind);
                    }
                }
            }
            return craftersKinds;
        }

        protected override bool isCandidateSuitable(CrafterController candidate)
        {
            // A null or empty list accepts every crafter. Otherwise the crafter's kind must be in
            // the list and its state must be Idle.
            return craftersKinds == null || craftersKinds.Count == 0
                || (craftersKinds.Contains(candidate.Model.Kind) && candidate.Model.State == BuildingState.Idle);
        }

        protected override void noSuitableCandidatesHandler(CrafterController[] candidates)
        {
            base.noSuitableCandidatesHandler(candidates);
            // Needs at least one collected kind. With an empty list every crafter is suitable, so
            // this runs only when no active crafter exists.
            new QuestHintFinishCraft(craftersKinds[0]).run();
        }

        public override void run()
        {
            base.run();
            // Set after base.run, whether or not a crafter was found.
            CraftUIController.RecipeForSelectAfterDisplay = Kind;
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
                return "craft_bt";
            }
        }
    }
}
