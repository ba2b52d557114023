/*
 * Declares process-wide static event groups, one per game area, each keyed by an event-type enum
 * and carrying a fixed payload type, so publishers and subscribers meet through these shared
 * fields without holding references to each other. QuestOwnerLevelup is the payload that reports a
 * quest owner's new level.
 */
using Models;
using Events;

namespace Events
{
    public struct QuestOwnerLevelup
    {
        public string kind;
        
        public int level;

        public QuestOwnerLevelup(string kind, int level)
        {
            this.kind = kind;
            this.level = level;
        }
    }
    public class GameEvents
    {
        public static EventGroup<ResourceEventType, Event<IResource>> Resource =
            new EventGroup<ResourceEventType, Event<IResource>>();

        public static EventGroup<WarehouseEventType, Event> Warehouse =
            new EventGroup<WarehouseEventType, Event>();
        
        public static EventGroup<CollectionEventType, Event<CollectionElement>> Collection =
            new EventGroup<CollectionEventType, Event<CollectionElement>>();

        public static EventGroup<CameraEventType, Event> Camera =
            new EventGroup<CameraEventType, Event>();

        /// <summary>
        /// Quest events are typed over the quest model, its target model, a string and a
        /// QuestOwnerLevelup.
        /// </summary>
        public static EventGroup<QuestsEventType, CompositeEvent<QuestModel, QuestTargetModel, string, QuestOwnerLevelup>>
            Quests = new EventGroup<QuestsEventType, CompositeEvent<QuestModel, QuestTargetModel, string, QuestOwnerLevelup>>();

        /// <summary>
        /// Global quests and achievements reuse QuestsEventType but have their own group instances,
        /// so their subscriptions are kept apart from Quests.
        /// </summary>
        public static EventGroup<QuestsEventType, CompositeEvent<GlobalQuestModel, QuestTargetModel, string>>
            GlobalQuest = new EventGroup<QuestsEventType, CompositeEvent<GlobalQuestModel, QuestTargetModel, string>>();

        public static EventGroup<QuestsEventType, CompositeEvent<AchievementModel, QuestTargetModel, string>>
            Achievements = new EventGroup<QuestsEventType, CompositeEvent<AchievementModel, QuestTargetModel, string>>();

        /// <summary>
        /// Both notification groups share NotificationEventType yet are distinct instances, one for
        /// completable orders and one for new shop items.
        /// </summary>
        public static EventGroup<NotificationEventType, Event> OrdersForComplete =
            new EventGroup<NotificationEventType, Event>();

        public static EventGroup<NotificationEventType, Event> ShopNewItems =
            new EventGroup<NotificationEventType, Event>();

        public static EventGroup<UserEventType, CompositeEvent<int, string>> User =
            new EventGroup<UserEventType, CompositeEvent<int, string>>();

        public static EventGroup<SpecialEventType, Event> Special =
            new EventGroup<SpecialEventType, Event>();

        public static EventGroup<IntroMovieEventType, Event> IntroMovie =
            new EventGroup<IntroMovieEventType, Event>();

        public static EventGroup<PrinceEventType, Event> Prince =
            new EventGroup<PrinceEventType, Event>();
        
    }
}
