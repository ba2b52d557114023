/*
 * Builds random Prince House data for the screen. getPrinceHouseViewModel fills three content
 * sections in a fixed order (collections, achievements, advices) and opens the first one. The
 * three single-item lookups return default values. Each call draws fresh numbers from
 * UnityEngine.Random, so repeated calls give different models.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrinceHouse
{
    public class TestPrinceHouseDataProvider : IPrinceHouseDataProvider
    {
        public PrinceHouseViewModel getPrinceHouseViewModel()
        {
            List<PrinceHouseContentViewModel> contents = new List<PrinceHouseContentViewModel>();

            List<PrinceHouseCollectionItemViewModel> collectionItems = new List<PrinceHouseCollectionItemViewModel>();
            // Random.Range with int bounds excludes the upper bound, so there are 1 to 19
            // collections.
            int collectionCount = Random.Range(1, 20);
            for (int index = 0; index < collectionCount; index++)
            {
                List<PrinceHouseCollectionElementViewModel> elements = new List<PrinceHouseCollectionElementViewModel>();
                // Every collection has exactly four elements.
                int elementCount = 4;
                int filledCount = 0;
                for (int elementIndex = 0; elementIndex < elementCount; elementIndex++)
                {
                    // About half the elements get no amount (null). The rest get a string from "1"
                    // to "9", built by appending the int to an empty string.
                    string elementAmount = Random.value > 0.5f ? null : string.Empty + Random.Range(1, 10);
                    if (!string.IsNullOrEmpty(elementAmount))
                    {
                        filledCount++;
                    }
                    elements.Add(new PrinceHouseCollectionElementViewModel("gold", elementAmount));
                }
                PrinceHouseRewardViewModel collectionReward = new PrinceHouseRewardViewModel("gold", "x" + Random.Range(1, 10));
                // The last argument is true only when all four elements received an amount. For
                // example, amounts null, 3, 5, 7 give filledCount 3, so it is false.
                collectionItems.Add(new PrinceHouseCollectionItemViewModel("title" + index, elements, collectionReward, elementCount == filledCount));
            }
            contents.Add(new PrinceHouseCollectionsViewModel(collectionItems));

            List<PrinceHouseAchievementItemViewModel> achievementItems = new List<PrinceHouseAchievementItemViewModel>();
            int achievementCount = Random.Range(1, 20);
            for (int index = 0; index < achievementCount; index++)
            {
                // Level is 0 to 3, because the int upper bound is exclusive.
                int level = Random.Range(0, 4);
                bool finished = Random.value > 0.5f;
                double progress = Random.value;
                // Always shows the index over itself, such as "3/3", and does not depend on the
                // random progress value.
                string progressText = index + "/" + index;

                // Finished achievements get no reward, no claim and no highlight. Only unfinished
                // ones draw a reward and a roughly even chance of being claimable.
                PrinceHouseRewardViewModel? reward = null;
                if (!finished)
                {
                    reward = new PrinceHouseRewardViewModel("gold", "x" + Random.Range(1, 10));
                }

                bool claimable = false;
                if (!finished)
                {
                    claimable = Random.value > 0.5f;
                }

                // hasReward matches whether reward is non-null, and highlighted matches claimable.
                bool hasReward = !finished;
                bool highlighted = claimable;
                achievementItems.Add(new PrinceHouseAchievementItemViewModel("title" + index, "desc" + index, level, progress, progressText, reward, highlighted, hasReward, claimable, finished));
            }
            contents.Add(new PrinceHouseAchievementsViewModel(achievementItems));

            List<PrinceHouseAdviceItemViewModel> adviceItems = new List<PrinceHouseAdviceItemViewModel>();
            // The four advices are fixed, unlike the random sections above.
            adviceItems.Add(new PrinceHouseAdviceItemViewModel("help_desc1", "1.", "advices.icons.a"));
            adviceItems.Add(new PrinceHouseAdviceItemViewModel("help_desc2", "2.", "advices.icons.b"));
            adviceItems.Add(new PrinceHouseAdviceItemViewModel("help_desc3", "3.", "advices.icons.c"));
            adviceItems.Add(new PrinceHouseAdviceItemViewModel("help_desc4", "4.", "advices.icons.d"));
            contents.Add(new PrinceHouseAdvicesViewModel(adviceItems));

            // contents[0] is the collections section, added first, so the dialog opens on it.
            return new PrinceHouseViewModel(contents, contents[0]);
        }

        /// <summary>
        /// These three lookups ignore their arguments and return the type's default value.
        /// </summary>
        public PrinceHouseCollectionItemViewModel getPrinceHouseCollectionItemViewModel(string kind)
        {
            return default(PrinceHouseCollectionItemViewModel);
        }

        public PrinceHouseAchievementItemViewModel getPrinceHouseAchievementItemViewModel(string kind, string id = null)
        {
            return default(PrinceHouseAchievementItemViewModel);
        }

        public Models.AchievementGeneralModel getAchievementGeneralModel(string kind, string id = null)
        {
            return default(Models.AchievementGeneralModel);
        }
    }
}
