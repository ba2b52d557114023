/*
 * A player's achievement quest: targets go to the shared quest base, and achievement kind and
 * level are read through from the general model.
 */
using System.Collections.Generic;
using proto.model;

namespace Models
{
    public class AchievementModel : QuestModelBase<AchievementGeneralModel>
    {
        public AchievementModel(AchievementGeneralModel generalModel, List<PQuestTarget> targets) : base(generalModel, targets)
        {
        }

        public string AchievementKind
        {
            get { return GeneralModel.AchievementKind; }
        }

        public int AchievementLevel
        {
            get { return GeneralModel.AchievementLevel; }
        }
    }
}
