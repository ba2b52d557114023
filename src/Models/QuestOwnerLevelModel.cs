using proto.model;

namespace Models
{
    /// <summary>
    /// A level of a quest owner: the experience it starts at, its bonus and its icon.
    /// </summary>
    public class QuestOwnerLevelModel
    {
        public QuestOwnerLevelModel(PQuestOwnerDict source)
        {
            Kind = source.qo_kind;
            Level = source.qo_level;
            Experience = source.qo_experience;
            Bonus = ResourcesFactory.ResourcesOfPCost(source.qo_bonus);
            Icon = source.qo_icon;
        }

        public string Kind { get; private set; }
        public int Level { get; private set; }
        public int Experience { get; private set; }
        public IResources Bonus { get; private set; }
        public string Icon { get; private set; }
    }
}
