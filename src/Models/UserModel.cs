/*
 * Holds the player's in-memory state: currencies and warehouse resources in one collection, board
 * orders, quest owners with their quests, one global quest, achievements grouped by kind, and
 * collections. initialize rebuilds all of it from a PUser and puts coins, gold and stardust at
 * positions 0, 1 and 2. The Coins, Gold and Stardust properties and WarehouseEnumerator depend on
 * that layout. Owner and collection lookups create missing entries instead of failing.
 */
using System.Collections.Generic;
using System;

using proto.model;
using UIControllers;
using Controllers;

using Lazy;
using UnityEngine;

namespace Models
{
    public class UserModel : Dependent
    {
	    public Resources Resources;
	    public List<OrderModel> Orders;
	    public string Id;
	    public int Level;
	    public int Experience;
        private string stage;
	    private Dictionary<string, CollectionModel> Collections;
	    public GlobalQuestModel GlobalQuest;

        public Dictionary<string, QuestOwnerModel> QuestOwners { get; private set; }
	    public Dictionary<string, List<AchievementModel>> Achiemenets { get; private set; }

	    public double LastVisitTime { get; private set; }

	    /// <summary>
	    /// Resources, Orders and Achiemenets are newly created on each call. The Collections
	    /// dictionary is kept and cleared, and the owner objects from the previous call have their
	    /// quests cleared before the dictionary is replaced.
	    /// </summary>
	    public void initialize(PUser source) {
		    Resources = new Resources ();
		    Resources.Add (Models.Coins.create (0));
		    Resources.Add (Models.Gold.create (0));
		    Resources.Add (Models.Stardust.create (0));

		    Orders = new List<OrderModel> ();

		    Id = source.ubase.id;
		    Level = source.ubase.level;
		    Experience = source.ubase.exp;
		    Stage = source.stage.ToLower ();
		    Achiemenets = new Dictionary<string, List<AchievementModel>>();
			LastVisitTime = source.ubase.last_visit_ts;

		    if (QuestOwners != null) {
			    foreach(var owner in QuestOwners) {
					owner.Value.Quests.Clear();
			    }
			    QuestOwners.Clear();
		    }
		    int questOwnersCount = source.quest_owners.Count;
		    QuestOwners = new Dictionary<string, QuestOwnerModel> (questOwnersCount);
		    for (int i = 0; i < questOwnersCount; i++) {
			    // If two owners share a kind, the later one overwrites the earlier.
			    QuestOwners [source.quest_owners [i].kind] = QuestOwnerModel.ofPQuestOwner(source.quest_owners [i]);
		    }
		    if (Collections == null) {
				Collections = new Dictionary<string, CollectionModel> ();
		    } else {
				Collections.Clear ();
		    }
		    for (int i = 0; i < source.collections.Count; i++) {
				CollectionModel collection = CollectionModel.create (source.collections [i]);
				Collections [collection.Kind] = collection;
		    }
	    }


	    /// <summary>
	    /// Positional: valid only because initialize adds coins first, gold second and stardust
	    /// third.
	    /// </summary>
	    public IResource Coins {
		    get {
			    return Resources [0];
		    }
	    }

	    public IResource Gold {
		    get {
			    return Resources [1];
		    }
	    }

	    public IResource Stardust {
		    get {
			    return Resources [2];
		    }
	    }
			

	    /// <summary>
	    /// The enumerator is moved three times, so Current sits on stardust. The caller's first
	    /// MoveNext then reaches index 3, the first warehouse resource, and the currencies are
	    /// never visited.
	    /// </summary>
	    public IEnumerator<IResource> WarehouseEnumerator {
		    get {
			    var resourceEnumerator = Resources.GetEnumerator ();
			    resourceEnumerator.MoveNext ();
			    resourceEnumerator.MoveNext ();
			    resourceEnumerator.MoveNext ();
			    return resourceEnumerator;
		    }
	    }

	    /// <summary>
	    /// A quest with an Id that already exists under its owner replaces the stored quest.
	    /// </summary>
	    public void startQuest(QuestModel quest) {
		    getQuestOwnerByKind (quest.OwnerKind).Quests[quest.Id] = quest;
	    }

	    public void startQuest(GlobalQuestModel globalQuest) {
		    GlobalQuest = globalQuest;
	    }

	    /// <summary>
	    /// The list for a kind is created the first time that kind is seen; later achievements are
	    /// added to the end.
	    /// </summary>
	    public void startQuest(AchievementModel achievement) {
			List<AchievementModel> achievementsByKind;
		    if (!Achiemenets.TryGetValue(achievement.AchievementKind, out achievementsByKind)) {
				List<AchievementModel> initAchievementsByKind = new List<AchievementModel>();
				Achiemenets[achievement.AchievementKind] = initAchievementsByKind;
			    achievementsByKind = initAchievementsByKind;
			}
		    achievementsByKind.Add(achievement);
	    }

	    /// <summary>
	    /// Searches every owner by Id, not only the quest's own owner. It returns right after
	    /// Remove, so the enumeration never continues over the changed dictionary.
	    /// </summary>
	    public void finishQuest(QuestModel questToFinish) {
		    foreach(var questOwnerModel in QuestOwners.Values) {
				foreach(var quest in questOwnerModel.Quests.Values) {
					if (quest.Id == questToFinish.Id) {
						questOwnerModel.Quests.Remove(quest.Id);
						return;
					}
				}
		    }
	    }

	    public void finishQuest(GlobalQuestModel GlobalQuest) {
		    this.GlobalQuest = null;
	    }

	    /// <summary>
	    /// Removes the first achievement of that kind with the same AchievementLevel.
	    /// </summary>
	    public void finishQuest(AchievementModel achievement) {
			var achievementsByKind = Achiemenets[achievement.AchievementKind];
			achievementsByKind.Remove(achievementsByKind.Find(testedAchievement => testedAchievement.AchievementLevel == achievement.AchievementLevel));
		}

		public void editQuest(QuestModel questModel) {
		    QuestOwners[questModel.OwnerKind].Quests[questModel.Id] = questModel;
	    }

	    public void editQuest(GlobalQuestModel globalQuest) {
		    this.GlobalQuest = globalQuest;
		}

	    /// <summary>
	    /// Replaces the first entry with the same level. Nothing is added if no entry matches.
	    /// </summary>
	    public void editQuest(AchievementModel achievement) {
		    var achievementsByKind = Achiemenets[achievement.AchievementKind];
		    for (int i = 0; i < achievementsByKind.Count; i++) {
			    if (achievementsByKind [i].AchievementLevel == achievement.AchievementLevel) {
				    achievementsByKind [i] = achievement;
				    break;
			    }
		    }
	    }

        /// <summary>
        /// A missing kind is logged, then created and stored, so later lookups find it.
        /// </summary>
        public QuestOwnerModel getQuestOwnerByKind(string ownerKind) {
            try {
                return QuestOwners[ownerKind];
            } catch (KeyNotFoundException e) {
                LogException(e);
                QuestOwnerModel createdQuestOnwerModel = QuestOwnerModel.ofKind(ownerKind);
                QuestOwners[ownerKind] = createdQuestOnwerModel;
                return createdQuestOnwerModel;
            }
        }

	    public CollectionModel getCollection(string kind) {
		    CollectionModel collectionModel;
		    try {
				collectionModel = Collections[kind];
		    } catch (KeyNotFoundException e) {
			    LogException(e);
			    collectionModel = CollectionModel.create(kind);
			    Collections[kind] = collectionModel;
		    }
		    return collectionModel;
	    }

		public bool HasCollectedCollections {
			get {
				foreach(var collection in Collections.Values) {
					if (collection.Count > 0) {
						return true;
					}
				}
				return false;
			}
		}
			
		/// <summary>
		/// An achievement counts as rewarded once its first target's Count reaches NeededCount.
		/// </summary>
		public bool HasRewardedAchievements {
			get {
				foreach(var achievements in Achiemenets.Values)
					foreach(var achievement in achievements) {
						var target = achievement.Targets[0];
						if (target.Count >= target.NeededCount) {
							return true;
						}
					}
				return false;
			}
		}

	    /// <summary>
	    /// Adds up element counts. Collections with counts 2, 0 and 3 give 5, while
	    /// DifferentCollectedCollectionsCount gives 2.
	    /// </summary>
	    public int CollectedCollectionsCount {
		    get {
			    int result = 0;
			    foreach (var collection in Collections.Values) {
				    result += collection.Count;
			    }
			    return result;
		    }
	    }

	    public int DifferentCollectedCollectionsCount {
		    get {
			    int result = 0;
			    foreach (var collection in Collections.Values) {
				    int count = collection.Count;
				    if (count > 0) {
					    result += 1;
				    }
			    }
			    return result;
		    }
	    }

	    public int RewardedAchievementsCount {
		    get {
			    int result = 0;
			    foreach (var achievements in Achiemenets.Values) {
				    foreach (var achievement in achievements) {
					    var target = achievement.Targets [0];
					    if (target.Count >= target.NeededCount) {
						    result += 1;
					    }
				    }
			    }
			    return result;
		    }
	    }

	    /// <summary>
	    /// Counts achievement kinds that have at least one rewarded entry. The break stops counting
	    /// more entries of the same kind.
	    /// </summary>
	    public int DifferentRewardedAchievementsCount {
		    get {
			    int result = 0;
			    foreach (var achievements in Achiemenets.Values) {
				    foreach (var achievement in achievements) {
					    var target = achievement.Targets [0];
					    if (target.Count >= target.NeededCount) {
						    result += 1;
						    break;
					    }
				    }
			    }
			    return result;
		    }
	    }

	    /// <summary>
	    /// Returns "0" for an unknown kind instead of adding an entry, unlike the controller's
	    /// getResource.
	    /// </summary>
	    public string getWarehouseResourceAmount(string resourceKind) {
			var resourceModel = Resources.Find(r => r.Kind == resourceKind);
		    string amount = ((resourceModel == null) ? "0" : resourceModel.AmountString);
			return amount;
	    }

		public bool haveOrdersForResource (string resourceKind) {
		    // An order counts when it has no cooldown or when the remaining cooldown is zero or
		    // less.
		    var orderForResource = Orders.Find(order => order.Resource.Kind == resourceKind && (!order.CooldownTimeRest.HasValue || (order.CooldownTimeRest.HasValue && order.CooldownTimeRest.Value <= 0)));
			return orderForResource != null;
		}

	    /// <summary>
	    /// Lowercased when read as well as when set in initialize.
	    /// </summary>
	    public string Stage {
		    get { return stage.ToLower (); }
		    set { stage = value; }
	    }
    }
}
