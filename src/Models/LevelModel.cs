using proto.model;

namespace Models
{
    /// <summary>
    /// A player level: the experience at which it starts and the bonus paid on reaching it.
    /// </summary>
    public class LevelModel
    {
        public LevelModel(PPromotionInfo source)
        {
            Level = source.pr_level;
            Experience = source.pr_experience;
            Bonus = ResourcesFactory.ResourcesOfPCost(source.pr_bonus);
        }

        public int Level { get; private set; }
        public int Experience { get; private set; }
        public IResources Bonus { get; private set; }
    }
}
