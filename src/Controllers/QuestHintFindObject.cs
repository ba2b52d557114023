/*
 * Shared search-and-point logic for hints aimed at a world object of type TController. Candidates
 * are all such controllers under the first location's parent, including ones on inactive
 * GameObjects, minus those whose model is flagged Inactive. The suitable set comes from the first
 * predicate in an ordered list that matches any candidate. run picks one suitable candidate,
 * focuses the camera on it, and shows the tutorial arrow on it when the camera reports Focused,
 * unless the object was destroyed meanwhile. When nothing is suitable, noSuitableCandidatesHandler
 * receives all candidates; subclasses customise the search through predicates, isCandidateSuitable
 * and that handler.
 */
using System;
using System.Collections.Generic;
using Events;
using IoC;
using Models;
using PrinceCamera;
using UIControllers;
using UnityDI;
using UnityEngine;

namespace Controllers
{
    public abstract class QuestHintFindObject<TController> : QuestHintBase where TController : IAbstractObjectController
    {
        /// <summary>
        /// Ordered fallback list filled by addPredicates from every constructor; earlier entries
        /// win.
        /// </summary>
        protected List<Predicate<TController>> predicates;
        protected TController focusingOnCandidate;
        /// <summary>
        /// Cached result of getCandidates. An empty array counts as not cached, so it is rebuilt on
        /// the next call.
        /// </summary>
        protected TController[] candidates;
        /// <summary>
        /// Cached result of getSuitableCandidates, with the same rule: only a non-empty array stays
        /// cached.
        /// </summary>
        protected TController[] suitableCandidates;
        /// <summary>
        /// When a subclass has set this, run focuses on it instead of choosing at random.
        /// </summary>
        protected TController randomSuitableCandidate;

        [Dependency]
        public WorldController WorldController { protected get; set; }

        [Dependency]
        public CameraPlanetView CameraPlanetView { protected get; set; }

        [Dependency]
        public TutorialArrowUIController TutorialArrowUIController { private get; set; }

        /// <summary>
        /// addPredicates is virtual and called from the base constructor, so overrides run before
        /// the subclass constructor body and must not rely on state set there.
        /// </summary>
        public QuestHintFindObject()
        {
            addPredicates();
        }

        public QuestHintFindObject(QuestTargetModel questTargetModel) : base(questTargetModel)
        {
            addPredicates();
        }

        public QuestHintFindObject(string kind) : base(kind)
        {
            addPredicates();
        }

        protected virtual void addPredicates()
        {
            predicates = new List<Predicate<TController>>();
            predicates.Add(isCandidateSuitable);
        }

        public override void run()
        {
            base.run();
            // This local shadows the field, which getSuitableCandidates fills as its cache.
            TController[] suitableCandidates = getSuitableCandidates();
            
            if (suitableCandidates.Length > 0)
            {
                if(randomSuitableCandidate==null){
                // The int overload of Random.Range excludes the maximum, so 3 candidates give
                // index 0, 1 or 2.
                handleSuitableCandidate(suitableCandidates[UnityEngine.Random.Range(0,suitableCandidates.Length)]);
                }else{
                    handleSuitableCandidate(randomSuitableCandidate);
                }
            }
            else
            {
                noSuitableCandidatesHandler(getCandidates());
            }
        }

        protected virtual void handleSuitableCandidate(TController candidate)
        {
            focusingOnCandidate = candidate;
            // Subscribed before the focus request, so the Focused event that follows it reaches
            // the handler.
            GameEvents.Camera[CameraEventType.Focused] += cameraFocusedHandler;
            CameraPlanetView.focusOnObject(candidate);
        }

        protected virtual void cameraFocusedHandler()
        {
            // Unsubscribes first, so the arrow is shown once per focus. The IsDestroyed check
            // covers the object disappearing while the camera was moving.
            GameEvents.Camera[CameraEventType.Focused] -= cameraFocusedHandler;
            if (!focusingOnCandidate.IsDestroyed)
            {
                TutorialArrowUIController.display(focusingOnCandidate);
            }
        }

        /// <summary>
        /// Default suitability: the candidate model's Kind must equal the hint's Kind exactly.
        /// </summary>
        protected virtual bool isCandidateSuitable(TController candidate)
        {
            return candidate.Model.Kind == this.Kind;
        }

        /// <summary>
        /// Empty by default, so the hint then does nothing further.
        /// </summary>
        protected virtual void noSuitableCandidatesHandler(TController[] candidates)
        {

        }

        protected TController[] getCandidates()
        {
            if (candidates == null || candidates.Length == 0)
            {
                buildUp.force();
                // GetComponentsInChildren(true) also returns components on inactive GameObjects.
                // The search root is the parent of Locations[0], so at least one location must
                // exist.
                candidates = Array.FindAll(WorldController.Locations[0].transform.parent.GetComponentsInChildren<TController>(true), candidatePredicate);
            }
            return candidates;
        }

        protected virtual Predicate<TController> candidatePredicate
        {
            get
            {
                return controller =>
                {
                    // Default filter: controllers whose model is flagged Inactive are never
                    // candidates.
                    return !controller.Model.Inactive;
                };
            }
        }

        protected TController[] getSuitableCandidates()
        {
            if (suitableCandidates == null || suitableCandidates.Length == 0)
            {
                TController[] candidates = getCandidates();
                // Example: with predicates [kind match, any] and 5 candidates, if the kind match
                // finds 2, those 2 are used; if it finds 0, the loop moves on and "any" returns
                // all 5. If every predicate fails, the result is empty.
                for (int i = 0; i < predicates.Count; i++)
                {
                    suitableCandidates = Array.FindAll(candidates, predicates[i]);
                    if (suitableCandidates.Length > 0) break;
                }
            }
            return suitableCandidates;
        }

        public override bool CanPerform
        {
            get
            {
                // Runs the full search, and fills its caches, just to answer this.
                return getSuitableCandidates().Length > 0;
            }
        }
    }
}
