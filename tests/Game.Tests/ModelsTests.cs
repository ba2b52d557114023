/*
 * Builds a small game dictionary in code, parses it into the IoC container through
 * PrinceProtoPDictParser, and checks the models built on top of it. Most tests call loadDirectory
 * first. It parses the dictionary and fixes the time provider at 1000, so the end times, cooldowns
 * and levels in the assertions are traced from those shared numbers. Map objects, quests, quest
 * owners, orders and collections are created from protocol packets and look up their kinds in the
 * parsed directory. The resource and event tests need neither.
 */
using System.Collections.Generic;
using Events;
using IoC;
using Models;
using proto.model;
using proto.tuples;
using Xunit;
using PDict = proto.game.family_0005.packet_0005_02.PDict;
using QuestAction = proto.model.PAction;

namespace Game.Tests
{
	public class ModelsTests
	{
		/// <summary>
		/// Copies the arguments into a new List, so the Create calls below, which take lists, can
		/// be written inline.
		/// </summary>
		static List<T> list<T>(params T[] items) { return new List<T>(items); }
		/// <summary>
		/// Each of these helpers fixes the first PCost.Create argument for one resource variant;
		/// reserve passes a PReserve with a type, kind and amount in place of a plain amount.
		/// </summary>
		static PCost coins(int amount) { return PCost.Create(0, amount); }
		static PCost gold(int amount) { return PCost.Create(1, amount); }
		static PCost stardust(int amount) { return PCost.Create(2, amount); }
		static PCost experience(int amount) { return PCost.Create(4, amount); }
		static PCost reserve(uint type, string kind, int amount) { return PCost.Create(3, PReserve.Create(type, kind, amount)); }
		/// <summary>
		/// Every test object sits at (4, 5, 1), which MapObjectsBecomeModels checks as Position(4,
		/// 5, 1).
		/// </summary>
		static PObj obj(int id, string kind, uint spec, object value) { return PObj.Create(id, PPos.Create(4, 5, 1), kind, PObjSpec.Create(spec, value)); }

		/// <summary>
		/// Builds a quest with one plant_wheat target of count 3 priced gold(2) and a coins(40)
		/// reward. A null owner gives no owner info. The optional achievement or global info
		/// decides where the directory files the quest and which model QuestModelFactory makes of
		/// it.
		/// </summary>
		static PQuestInfo quest(string owner, PAchievement achievement = null, PQuestGlobalInfo global = null)
		{
			var target = PQuestTargetInfo.Create("plant_wheat", "icon", 3, list(gold(2)), QuestAction.Create(QuestAction.AC_PLANT_PLANT), "pl_wheat", null, null);
			return PQuestInfo.Create("icon", false, list(target), "story", false, list(coins(40)), achievement, owner == null ? null : PQuestOwnerInfo.Create(owner, "desc", 7), global);
		}

		static PDict dictionary()
		{
			// Bakery is listed before mill, yet the directory is expected to hold mill first. No
			// craft entry names bl_bakery, so the bakery craft with time 50 that the test expects
			// can only come from this entry's trailing "bl_mill", 50.
			var buildings = list(
				PBuildingInfo.Create("bl_bakery", 2, 2, 60, list(i_i.Create(3, 1)), list(coins(300)), list(coins(10)), list(experience(5)), true, 2, list(PRequirements.Create(PRequirements.R_LEVEL, 3)), true, true, "bl_mill", 50),
				PBuildingInfo.Create("bl_mill", 2, 2, 30, list(i_i.Create(1, 1)), list(coins(100)), list(coins(10)), list(experience(3)), true, 1, list<PRequirements>(), true, true, "", null));
			var animals = list(PAnimalInfo.Create("an_cow", 1, 1, list(i_i.Create(2, 1)), list(coins(50)), reserve(1, "fr_wheat", 1), 40, list(reserve(0, "ra_milk", 1)), true, 1));
			var plants = list(PPlantInfo.Create("pl_wheat", 120, PRequirements.Create(PRequirements.R_LEVEL, 1), reserve(1, "fr_wheat", 3)));
			// The test expects an order for two ra_flour to bring 16 and 4, twice the coins(8) and
			// experience(2) listed here; the stardust(1) entry shows up only when the order asks
			// for it.
			var rares = list(PRareItemsInfo.Create("ra_flour", coins(12), 4, list(coins(8), experience(2), stardust(1)), PRareItemType.Create(PRareItemType.RIT_CRAFT)));
			var seedbeds = list(PSeedbedInfo.Create("sb_bed", 1, 1, list(i_i.Create(1, 3)), list(coins(5)), true, 1));
			var crafts = list(PCraftInfo.Create("cr_flour", "bl_mill", list<PRequirements>(), 100, list(reserve(1, "fr_wheat", 2)), list(reserve(0, "ra_flour", 1)), true, PCraftType.Create(PCraftType.CT_SIMPLE)));
			var fruits = list(PFruitInfo.Create("fr_wheat", coins(10), 5, list(coins(3), experience(1))));
			var expansions = list(PExpansionInfo.Create(1, list<PRequirements>(), list(coins(500)), list<string>()));
			// Levels are indexed from zero in the directory, so Levels[2] is the level-3 entry
			// with 50 experience.
			var levels = list(PPromotionInfo.Create(1, 0, list<PCost>()), PPromotionInfo.Create(2, 20, list(gold(1))), PPromotionInfo.Create(3, 50, list(gold(2))));
			// Marks cell (3, 4) of expansion 1 inactive; the directory exposes it through
			// Locations[0], and the swapped cell (4, 3) stays active.
			var inactive = list(PInactiveExpansion.Create(1, list<PObj>(), list<PPos>(), list(PPos.Create(3, 4, 1))));
			// harvest2 comes before harvest1, yet the directory is expected to list the
			// achievement levels as 1, 2. island carries global info and must land in GlobalQuests
			// only.
			var quests = new Dictionary<string, PQuestInfo> {
				{ "firstWheat", quest("qo_rose") },
				{ "harvest2", quest(null, PAchievement.Create("ach_harvest", 2, 0)) },
				{ "harvest1", quest(null, PAchievement.Create("ach_harvest", 1, 0)) },
				{ "island", quest(null, null, PQuestGlobalInfo.Create(4, "desc", "history", "avatar")) }
			};
			var upgrades = list(PBuildingUpgradeInfo.Create("bl_storage", 1, list<PCost>(), 10), PBuildingUpgradeInfo.Create("bl_storage", 2, list(coins(200)), 20));
			var references = PReferencesInfo.Create(10, 60, 30, list<double>(), list<double>(), list<double>(), 5, 3, 3, list<PGift>(), 5, 5, gold(1));
			var collections = list(PCollectionInfo.Create("cl_shells", list("ce_shell", "ce_pearl"), list(gold(3))));
			var garbages = list(PGarbageInfo.Create("ga_tree", PGarbageType.Create(PGarbageType.TREE), 1, 2, reserve(0, "ra_wood", 1)));
			// Owner levels are given as 2, 1, 3; QuestOwnerLevels is expected to list them as 1,
			// 2, 3. Their thresholds 0, 20 and 50 drive the quest owner level test.
			var owners = list(
				PQuestOwnerDict.Create("qo_rose", 2, 20, list(coins(10)), "qo_rose_2", "avatar"),
				PQuestOwnerDict.Create("qo_rose", 1, 0, list<PCost>(), "qo_rose_1", "avatar"),
				PQuestOwnerDict.Create("qo_rose", 3, 50, list(gold(5)), "qo_rose_3", "avatar"));
			var decors = list(PDecorInfo.Create("dc_bench", 1, 1, coins(20), true, 1, "pack", coins(5), list<PRequirements>()));
			var fertilizers = list(PFertilizerInfo.Create("fr_grow_woods", gold(1), true, 1, PFrAction.Create(PFrAction.WOODS_GROW, null)));
			// PDict.Create takes its sections by position, so an argument moved here lands in a
			// different section; the three PMoneyPriceInfo lists and the news list are left empty.
			return PDict.Create(buildings, animals, plants, rares, seedbeds, crafts, fruits, expansions, levels, inactive, quests, upgrades, references,
				collections, garbages, owners, decors, list<PMoneyPriceInfo>(), list<PMoneyPriceInfo>(), list<PMoneyPriceInfo>(), list("t_new_user"), fertilizers, list<PNewsInfo>());
		}

		/// <summary>
		/// The dictionary is parsed into the container before ModelsDirectory is resolved. The time
		/// provider is fixed at 1000, the "now" behind the cooldown test's 50 seconds left.
		/// </summary>
		static ModelsDirectory loadDirectory()
		{
			new PrinceProtoPDictParser(dictionary()).parseDirectory();
			IoCContainer.RegisterInstance<ITimeProvider, TimeProvider>(new TimeProvider(1000));
			return IoCContainer.Resolve<ModelsDirectory>();
		}

		[Fact]
		public void DictionaryBecomesTheModelsDirectory()
		{
			ModelsDirectory directory = loadDirectory();

			Assert.Equal(new[] { "bl_mill", "bl_bakery" }, directory.Buildings.ConvertAll(building => building.Kind));
			var bakeryFlour = directory.Crafts.Find(craft => craft.BuildingKind == "bl_bakery");
			Assert.Equal(50, bakeryFlour.Time);
			Assert.Equal(100, directory.Crafts.Find(craft => craft.BuildingKind == "bl_mill").Time);
			Assert.Equal(50, directory.Levels[2].Experience);
			Assert.Equal(new[] { 1, 2, 3 }, directory.QuestOwnerLevels["qo_rose"].ConvertAll(level => level.Level));
			Assert.Equal(new[] { 1, 2 }, directory.Achievements["ach_harvest"].ConvertAll(achievement => achievement.AchievementLevel));
			Assert.Equal(4, directory.GlobalQuests["island"].GlobalId);
			// island is a global quest, so it stays out of the plain Quests map.
			Assert.False(directory.Quests.ContainsKey("island"));
			Assert.True(directory.Locations[0].isCellInactive(3, 4));
			Assert.False(directory.Locations[0].isCellInactive(4, 3));
		}

		[Fact]
		public void MapObjectsBecomeModels()
		{
			loadDirectory();

			var construction = new BuildingModel();
			// A mill under construction started at 990; with the 30 from the mill entry it is
			// expected to end at 1020, and its first product is the experience reward.
			construction.initialize(obj(7, "bl_mill", PObjSpec.OS_BUILDING, PBuilding.Create(1, PBuildingState.Create(PBuildingState.IN_PROGRESS, 990.0), PBuildingSpec.Create(PBuildingSpec.SIMPLE, null), null)));
			Assert.Equal(BuildingState.Construction, construction.State);
			Assert.Equal(1020, construction.EndTime);
			Assert.Equal(new Position(4, 5, 1), construction.Position);
			Assert.IsType<Experience>(construction.Product[0]);

			var crafter = new BuildingModel();
			// A finished bakery has been running cr_flour since 980. It is expected to end at
			// 1030, 50 later, the bakery craft time. The trailing 4 becomes its Stardust.
			crafter.initialize(obj(8, "bl_bakery", PObjSpec.OS_BUILDING, PBuilding.Create(1, PBuildingState.Create(PBuildingState.FINISHED, null), PBuildingSpec.Create(PBuildingSpec.CRAFT, PBuildingCraft.Create("cr_flour", 980)), 4)));
			Assert.Equal(BuildingState.Craft, crafter.State);
			Assert.Equal(1030, crafter.EndTime);
			Assert.Equal(4, crafter.Stardust);

			var cow = new AnimalModel();
			// The cow's product comes from the animal entry's ra_milk reserve.
			cow.initialize(obj(9, "an_cow", PObjSpec.OS_ANIMAL, PAnimal.Create(PAnimalState.Create(PAnimalState.EATING, 1000.0), null)));
			Assert.Equal(AnimalState.Eating, cow.State);
			Assert.Equal("ra_milk", cow.Product[0].Kind);

			var bed = new SeedbedModel();
			// A GROWN bed with pl_wheat planted at 1000 ends at 1120, adding wheat's 120. It
			// yields the plant entry's 3 fr_wheat.
			bed.initialize(obj(10, "sb_bed", PObjSpec.OS_SEEDBED, PSeedbed.Create(PSeedbedState.Create(PSeedbedState.GROWN, str_time.Create("pl_wheat", 1000)))));
			Assert.Equal(SeedbedState.UnderCrops, bed.State);
			Assert.Equal(1120, bed.Producer.EndTime);
			Assert.Equal(3, bed.Product[0].Amount);

			var tree = new GarbageModel();
			// The garbage packet's 3, 2 give the tree a Size.Y of 2, and a tree is expected not to
			// be movable.
			tree.initialize(obj(11, "ga_tree", PObjSpec.OS_GARBAGE, PGarbage.Create(PGarbageType.Create(PGarbageType.TREE), 3, 2, null)));
			Assert.Equal(GarbageType.Tree, tree.Type);
			Assert.Equal(2, tree.Size.Y);
			Assert.False(tree.CanMove);
		}

		[Fact]
		public void QuestTargetsProgressToComplete()
		{
			loadDirectory();
			var user = new UserModel();
			// The user starts with qo_rose at level 1, so firstWheat, owned by qo_rose, has an
			// owner to be stored under.
			user.initialize(PUser.Create(PUserBase.Create("me", "me", null, null, null, 1, "m", 0, 0, 0, 0), 0, 0, 0, "t_new_user",
				list<PReserve>(), list<int>(), list<PBoardOrder>(), list<PQuest>(), list<PCollection>(), list(PQuestOwner.Create("qo_rose", 1, 0)),
				list<string>(), 0, list<str_ub>(), list<PUserGift>(), list<string>(), 0, list<PNewsRead>()));

			// Progress 2 of the target's 3 leaves the quest incomplete, and the force-complete
			// price of 2 matches the target's gold(2) cost.
			var started = (QuestModel)QuestModelFactory.create(PQuest.Create("firstWheat", list(PQuestTarget.Create(PQuestTarget.QTOPEN, 2))));
			user.startQuest(started);
			Assert.False(started.IsComplete);
			Assert.Equal(2, started.ForceCompletePrice.Amount);
			Assert.Same(started, started.Targets[0].Quest);

			var edited = (QuestModel)QuestModelFactory.create(PQuest.Create("firstWheat", list(PQuestTarget.Create(PQuestTarget.QTOPEN, 3))));
			// Editing to progress 3 reaches the target count, so the quest stored under its owner
			// turns complete and no force-complete price remains.
			user.editQuest(edited);
			Assert.True(user.getQuestOwnerByKind("qo_rose").Quests["firstWheat"].IsComplete);
			Assert.Null(edited.ForceCompletePrice);

			// A quest built from its id alone is enough to finish it; afterwards the owner holds
			// no quests or stories.
			user.finishQuest((QuestModel)QuestModelFactory.create("firstWheat"));
			Assert.Equal(0, user.getQuestOwnerByKind("qo_rose").QuestAndStoriesCount);

			// An achievement with a QTDONE target is complete without progress, and an id with
			// global info yields a GlobalQuestModel.
			var achievement = QuestModelFactory.create(PQuest.Create("harvest2", list(PQuestTarget.Create(PQuestTarget.QTDONE, null))));
			Assert.IsType<AchievementModel>(achievement);
			Assert.True(achievement.IsComplete);
			Assert.IsType<GlobalQuestModel>(QuestModelFactory.create("island"));
		}

		[Fact]
		public void QuestOwnerLevelsFollowExperienceThresholds()
		{
			loadDirectory();
			// Experience 15 at level 1 lies between the owner thresholds 0 and 20.
			var owner = QuestOwnerModel.ofPQuestOwner(PQuestOwner.Create("qo_rose", 1, 15));

			Assert.Equal(0, owner.CurrentLevelExperience);
			Assert.Equal(20, owner.NextLevelExperience);
			Assert.False(owner.MaxProgressReached);

			// Level 3 is the last owner entry, so NextLevelExperience stays at its 50, and the
			// icon and the gold(5) reward come from the qo_rose_3 entry.
			owner.Level = 3;
			Assert.True(owner.MaxProgressReached);
			Assert.Equal(50, owner.NextLevelExperience);
			Assert.Equal("qo_rose_3", owner.LevelIcon);
			Assert.Equal(5, owner.LevelReward[0].Amount);
		}

		[Fact]
		public void SpendingTakesOnlyResourcesOfTheSameKindThatAreThere()
		{
			IResource held = Coins.create(100);

			// 100 minus 30 gives 70. Spending more than is held, or a different resource type,
			// throws ResourceException, and fruits of different kinds do not count as the same
			// type.
			Assert.Equal(70, held.sub(Coins.create(30)).Amount);
			Assert.Throws<ResourceException>(() => held.sub(Coins.create(130)));
			Assert.Throws<ResourceException>(() => held.sub(Gold.create(1)));
			Assert.False(Fruit.create("fr_wheat", 5).sameTypeAs(Fruit.create("fr_corn", 5)));
		}

		[Fact]
		public void OrderCooldownRunsOutAtServerTime()
		{
			loadDirectory();
			// Cooldown is static, so this value stays set for any later test in the process. At
			// time 1000, an order stamped 990 has 990 + 60 - 1000 = 50 seconds left.
			OrderModel.Cooldown = 60;
			var order = new OrderModel(PBoardOrder.Create(PReserve.Create(0, "ra_flour", 2), false, 990));

			Assert.Equal(50, order.CooldownTimeRest.Value, 3);
			// Two flour at 8 coins and 2 experience each give 16 and 4. With the stardust flag set
			// to true, a third entry is added.
			Assert.Equal(new[] { 16, 4 }, new List<IResource>(order.Income).ConvertAll(resource => resource.Amount));
			order.forceCooldownReset();
			Assert.Null(order.CooldownTimeRest);

			var rewardingStardust = new OrderModel(PBoardOrder.Create(PReserve.Create(0, "ra_flour", 2), true, null));
			Assert.Equal(3, rewardingStardust.Income.Count);
		}

		[Fact]
		public void CollectionSetNeedsEveryElement()
		{
			loadDirectory();
			// Two shells and no pearl make no full set, with one of the two elements present.
			var collection = CollectionModel.create(PCollection.Create("cl_shells", list(PCollectionElement.Create("ce_shell", 2))));
			Assert.Equal(0, collection.Count);
			Assert.Equal(1, collection.elementsCount);

			// One pearl completes a set. collect returns the gold(3) reward and takes one shell,
			// leaving 1.
			collection.getCollectionElement("ce_pearl").inc(1);
			Assert.Equal(1, collection.Count);
			Assert.Equal(3, collection.collect()[0].Amount);
			Assert.Equal(0, collection.Count);
			Assert.Equal(1, collection.getCollectionElement("ce_shell").Amount);
		}

		[Fact]
		public void CompositeEventReachesOnlyListenersOfTheFiredArgument()
		{
			// GameEvents is a static registry shared by all tests, so both listeners are removed
			// before the second fire. The argument-less levelup listener is expected not to hear
			// a_zoom_done, and b_lvl_up_closed reaches nobody.
			var heard = new List<string>();
			System.Action<string> stage = value => heard.Add(value);
			System.Action levelup = () => heard.Add("levelup");
			GameEvents.User[UserEventType.Stage] += stage;
			GameEvents.User[UserEventType.Stage] += levelup;

			GameEvents.User[UserEventType.Stage].fire("a_zoom_done");
			GameEvents.User[UserEventType.Stage] -= stage;
			GameEvents.User[UserEventType.Stage] -= levelup;
			GameEvents.User[UserEventType.Stage].fire("b_lvl_up_closed");

			Assert.Equal(new[] { "a_zoom_done" }, heard);
		}
	}
}
