/*
 * Holds a quest owner's kind, level and experience, together with its quests and queued stories,
 * and looks up level data in the models directory by kind. Level is counted from 1: level n reads
 * entry n-1 of the owner's level list, and the next threshold is entry n. ofKind starts an owner
 * at level 1 with no experience, while ofPQuestOwner keeps the stored level and experience.
 */
using System.Collections.Generic;
using Lazy;
using proto.model;

namespace Models
{
    /// <summary>
    /// A quest owner of the player: its quests, its queued stories and its level, which rises
    /// with the experience its quests give.
    /// </summary>
    public class QuestOwnerModel
    {
        private LazyDependency<ModelsDirectory> _modelsDirectory = new LazyDependency<ModelsDirectory>();
        protected ModelsDirectory modelsDirectory { get { return _modelsDirectory.Force; } }

        private QuestOwnerModel(string kind, int level, int experience)
        {
            Kind = kind;
            Level = level;
            Experience = experience;
            Quests = new Dictionary<string, QuestModel>();
            StoryQueue = new Queue<string>();
        }

        public string Kind { get; private set; }
        public int Level { get; set; }
        public int Experience { get; set; }
        public Dictionary<string, QuestModel> Quests { get; private set; }
        public Queue<string> StoryQueue { get; private set; }

        public int QuestAndStoriesCount
        {
            get { return Quests.Count + StoryQueue.Count; }
        }

        private List<QuestOwnerLevelModel> Levels
        {
            get { return modelsDirectory.QuestOwnerLevels[Kind]; }
        }

        private QuestOwnerLevelModel CurrentLevel
        {
            // Level must lie between 1 and Levels.Count for this index to exist; level 1 reads
            // index 0.
            get { return Levels[Level - 1]; }
        }

        public int CurrentLevelExperience
        {
            get { return CurrentLevel.Experience; }
        }

        /// <summary>
        /// At the last level there is no next one, and this equals CurrentLevelExperience.
        /// </summary>
        public int NextLevelExperience
        {
            // With 5 levels and Level 3, the next threshold is Levels[3], the fourth level's
            // experience. At Level 5, Levels[5] would be past the end, so the current threshold is
            // returned instead.
            get { return MaxProgressReached ? CurrentLevelExperience : Levels[Level].Experience; }
        }

        public bool MaxProgressReached
        {
            // Using >= means a stored level beyond the list also counts as maxed.
            get { return Level >= Levels.Count; }
        }

        public string LevelIcon
        {
            get { return CurrentLevel.Icon; }
        }

        public IResources LevelReward
        {
            get { return CurrentLevel.Bonus; }
        }

        public static QuestOwnerModel ofPQuestOwner(PQuestOwner source)
        {
            return new QuestOwnerModel(source.kind, source.level, source.exp);
        }

        public static QuestOwnerModel ofKind(string kind)
        {
            return new QuestOwnerModel(kind, 1, 0);
        }
    }
}
