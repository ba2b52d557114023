using System.Collections.Generic;
using proto.model;

namespace Models
{
    /// <summary>
    /// Makes the player's quest of the right sort for a quest id: global, achievement or plain.
    /// </summary>
    public static class QuestModelFactory
    {
        public static IQuestModelBase create(PQuest source)
        {
            ModelsDirectory directory = IoC.IoCContainer.Resolve<ModelsDirectory>();
            GlobalQuestGeneralModel globalQuest;
            if (directory.GlobalQuests.TryGetValue(source.qname, out globalQuest))
            {
                return new GlobalQuestModel(globalQuest, source.qtargets);
            }
            foreach (var achievements in directory.Achievements.Values)
            {
                AchievementGeneralModel achievement = achievements.Find(testedAchievement => testedAchievement != null && testedAchievement.Id == source.qname);
                if (achievement != null)
                {
                    return new AchievementModel(achievement, source.qtargets);
                }
            }
            return new QuestModel(directory.Quests[source.qname], source.qtargets);
        }

        /// <summary>
        /// The quest alone, without the player's progress on its targets.
        /// </summary>
        public static IQuestModelBase create(string questId)
        {
            return create(PQuest.Create(questId, new List<PQuestTarget>()));
        }
    }
}
