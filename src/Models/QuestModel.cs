/*
 * A plain quest that adds its general model's owner details, story and icon to the base quest, and
 * combines the buy-out prices of its unfinished targets.
 */
using System.Collections.Generic;
using proto.model;

namespace Models
{
    public class QuestModel : QuestModelBase<QuestGeneralModel>
    {
        public QuestModel(QuestGeneralModel generalModel, List<PQuestTarget> targets) : base(generalModel, targets)
        {
        }

        public string OwnerKind
        {
            get { return GeneralModel.OwnerKind; }
        }

        public string OwnerDescription
        {
            get { return GeneralModel.OwnerDescription; }
        }

        public int OwnerDerivableExperience
        {
            get { return GeneralModel.OwnerDerivableExperience; }
        }

        public string Story
        {
            get { return GeneralModel.Story; }
        }

        public string Icon
        {
            get { return GeneralModel.Icon; }
        }

        /// <summary>
        /// What buying out the unfinished targets costs, or null when none of them can be bought.
        /// </summary>
        public IResource ForceCompletePrice
        {
            get
            {
                // Stays null until a target qualifies, so completed targets and targets without a
                // price add nothing, and a quest with none left to buy returns null.
                IResource result = null;
                foreach (var target in Targets)
                {
                    if (!target.IsComplete && target.ForceCompletePrice != null)
                    {
                        // The first qualifying price is cloned rather than used as is, and each
                        // later one is combined into that clone with add, so with two unfinished
                        // targets priced A and B the result is clone(A).add(B).
                        result = result == null ? target.ForceCompletePrice.clone() : result.add(target.ForceCompletePrice);
                    }
                }
                return result;
            }
        }
    }
}
