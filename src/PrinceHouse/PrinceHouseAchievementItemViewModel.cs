/*
 * Holds the display data of one achievement row as public fields set by the constructor. Besides
 * the texts, level and progress, it carries an optional reward and flags for highlighting, reward
 * presence, claimability and completion.
 */
namespace PrinceHouse
{
    /// <summary>
    /// One achievement: its level, progress and the reward that can be claimed for it.
    /// </summary>
    public class PrinceHouseAchievementItemViewModel
    {
        public string title;
        public string description;
        public int level;
        public double progress;
        public string progressText;
        /// <summary>
        /// A nullable struct, null when there is no reward to show. hasReward is passed in
        /// separately and is not derived from this field.
        /// </summary>
        public PrinceHouseRewardViewModel? reward;
        public bool highlighted;
        public bool hasReward;
        public bool claimable;
        public bool finished;

        public PrinceHouseAchievementItemViewModel(string title, string description, int level, double progress, string progressText,
            PrinceHouseRewardViewModel? reward, bool highlighted, bool hasReward, bool claimable, bool finished)
        {
            this.title = title;
            this.description = description;
            this.level = level;
            this.progress = progress;
            this.progressText = progressText;
            this.reward = reward;
            this.highlighted = highlighted;
            this.hasReward = hasReward;
            this.claimable = claimable;
            this.finished = finished;
        }
    }
}
