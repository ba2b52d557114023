/*
 * Base for shop objects whose per-level purchase limits are stored as running totals. Its unlock
 * check turns those totals back into the amount newly allowed at one level. It reports nothing for
 * objects hidden from the shop or priced with any gold.
 */
using System.Collections.Generic;
using UnityEngine;
using proto.model;
using proto.tuples;

namespace Models
{
    public abstract class PurchasableObjectGeneralModel : ObjectGeneralModel, ILevelUnlockedModel
    {
        protected PurchasableObjectGeneralModel (List<i_i> levelUnlocks)
        {
            int totalQuantityLimit = 0;
            if (levelUnlocks != null) {
                // Quantities accumulate in list order: unlocks (1,2), (3,1) and (5,4) become
                // limits of 2, 3 and 7 at levels 1, 3 and 5.
                LevelQuantityLimits = levelUnlocks.ConvertAll(levelUnlock => {
                    totalQuantityLimit += levelUnlock.field_1;
                    return new LevelQuantityLimitModel (levelUnlock.field_0, totalQuantityLimit);
                });
            }
        }

        /// <summary>
        /// Stays null when no level unlocks are given, in which case castToLevelUnlockedModel
        /// returns null.
        /// </summary>
        public List<LevelQuantityLimitModel> LevelQuantityLimits { get; protected set; }
        public IResources Price { get; protected set; }
        public bool DisplayInShop { get; protected set; }
        public int OrderBy { get; protected set; }

        public LevelUnlockedModel castToLevelUnlockedModel(LevelModel levelModel)
        {
            if (!DisplayInShop) {
                return null;
            }
            if (haveGoldPrice || LevelQuantityLimits == null) {
                return null;
            }
            for (int i = 0; i < LevelQuantityLimits.Count; i++)
            {
                LevelQuantityLimitModel levelQuantityLimitModel = LevelQuantityLimits[i];
                if (levelQuantityLimitModel.Level == levelModel.Level)
                {
                    int quantityToUnlock;
                    // Subtracting the previous total recovers this level's increment; level 3 in
                    // the example above yields 3 - 2 = 1. The third constructor argument is true
                    // only for the first entry, and the first entry whose level matches wins.
                    if (i == 0)
                    {
                        quantityToUnlock = levelQuantityLimitModel.Quantity;
                    }
                    else
                    {
                        quantityToUnlock = levelQuantityLimitModel.Quantity - LevelQuantityLimits[i - 1].Quantity;
                    }
                    LevelUnlockedModel levelUnlockedModel = new LevelUnlockedModel(Kind, quantityToUnlock, i == 0);
                    return levelUnlockedModel;
                }
            }
            return null;
        }

        public bool haveGoldPrice {
            get {
                // True as soon as any resource in Price is Gold.
                foreach (var r in Price) {
                    if (r is Gold) {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
