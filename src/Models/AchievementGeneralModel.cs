/*
 * Quest dictionary entry for an achievement: after the shared quest setup it also reads the
 * achievement's kind and level from the server's quest info.
 */
using proto.model;

namespace Models
{
    public class AchievementGeneralModel : QuestGeneralModelBase
    {
        public AchievementGeneralModel()
        {
        }

        public string AchievementKind { get; private set; }
        public int AchievementLevel { get; private set; }

        override public void initialize(string id, PQuestInfo source)
        {
            base.initialize(id, source);
            AchievementKind = source.qi_achievement.achv_kind;
            AchievementLevel = source.qi_achievement.achv_level;
        }
    }
}
