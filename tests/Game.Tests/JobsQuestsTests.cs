/*
 * Each test builds a Play, optionally seeding the fresh server state before the player starts,
 * then drives the client with Do or Run and checks the server state, the screen text, or live game
 * objects reached through Resolve. The using block disposes the Play, which quits the player,
 * stops the server and deletes its data directory. The expected numbers fit one starting state of
 * 500 coins and 20 gold.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using proto.model;
using Xunit;

/// <summary>
/// Orders, quests, the prince house and the warehouse, each played from the start through the Player against an
/// in-process server.
/// </summary>
public class JobsQuestsTests
{
	/// <summary>
	/// A player started in a fresh load context (statics of its own) against a server seeded by the test, and
	/// zoomed in to the planet; the game's objects are reached by reflection.
	/// </summary>
	class Play : AssemblyLoadContext, IDisposable
	{
		/// <summary>
		/// Started in the field initializer, so the server exists before the constructor hands its
		/// state to seed.
		/// </summary>
		public readonly GameServer.Server server = GameServer.Server.Start(0);
		/// <summary>
		/// A fresh temporary directory for each Play, used as persistentDataPath so saved data does
		/// not carry over between tests; Dispose deletes it.
		/// </summary>
		readonly string dataPath = Path.Combine(Path.GetTempPath(), "jobs-quests-" + Guid.NewGuid().ToString("N"));
		readonly Assembly game;
		readonly object player;
		readonly MethodInfo run;

		public Play(Action<GameServer.GameState> seed = null) : base(true)
		{
			if (seed != null)
				seed(server.state);
			// Player, Game and UnityEngine load through this context, so they get fresh statics,
			// and the types taken from game match the objects the player creates.
			Type playerType = LoadFromAssemblyName(new AssemblyName("Player")).GetType("GamePlayer.Player");
			game = LoadFromAssemblyName(new AssemblyName("Game"));
			// persistentDataPath is set on this context's own UnityEngine copy, the one the game
			// uses, before the player starts.
			LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Application").GetField("persistentDataPath").SetValue(null, dataPath);
			player = playerType.GetMethod("Start").Invoke(null, new object[] { "127.0.0.1:" + server.Port });
			run = playerType.GetMethod("Run");
			string screen = "";
			// Waits in 0.5 s steps, at most 40 times (20 s), until coins show and the loading
			// screen is gone; if that never happens the test goes on anyway.
			for (int i = 0; i < 40 && !(screen.Contains("Coins/Amount") && !screen.Contains("Loading Screen")); i++)
				screen = Run("wait 0.5");
			Run("pinch 640,360 1.5", "wait 2");
		}

		protected override Assembly Load(AssemblyName name)
		{
			// Returning null leaves every other assembly to the default context, so types such as
			// GameServer.GameState are shared with the test.
			if (name.Name != "Game" && name.Name != "UnityEngine" && name.Name != "Player")
				return null;
			return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
		}

		public GameServer.GameState state { get { return server.state; } }

		/// <summary>Runs the commands, each followed by a second of play, and returns the screen after them.</summary>
		public string Run(params string[] commands)
		{
			foreach (string command in commands)
				run.Invoke(player, new object[] { command });
			return (string)run.Invoke(player, new object[] { "screen" });
		}

		public string Do(params string[] commands)
		{
			// Appends a one-second wait to each command: Do("a", "b") runs a, wait 1, b, wait 1
			// and then screen.
			return Run(commands.SelectMany(c => new[] { c, "wait 1" }).ToArray());
		}

		public dynamic Resolve(string typeName)
		{
			// Both the container type and the requested type come from this context's Game
			// assembly, and the name is passed as null; the result is dynamic so tests can read
			// its members without compile-time types.
			return game.GetType("IoC.IoCContainer").GetMethod("Resolve", new[] { typeof(Type), typeof(string) })
				.Invoke(null, new object[] { game.GetType(typeName), null });
		}

		public void Dispose()
		{
			run.Invoke(player, new object[] { "quit" });
			server.Dispose();
			if (Directory.Exists(dataPath))
				Directory.Delete(dataPath, true);
		}
	}

	static void completeTargets(GameServer.GameState state, string quest)
	{
		// Replaces every target of the named quest with a done one; a quest missing from the state
		// makes q null and fails here.
		PQuest q = state.user.quests.Find(i => i.qname == quest);
		for (int i = 0; i < q.qtargets.Count; i++)
			q.qtargets[i] = PQuestTarget.Create(PQuestTarget.QTDONE, null);
	}

	[Fact]
	public void CompletingAnOrderAtTheTraderSellsTheGoodsAndShowsTheNextOrder()
	{
		using (var play = new Play())
		{
			play.Do("tap bl_trader", "wait 1");
			string screen = play.Do("click OrderUIController.complete");

			// 500 starting coins plus 15 for the wheat order; the order took 3 of the 6 wheat.
			Assert.Equal(515, play.state.user.coin);
			Assert.Equal(3, play.state.user.warehouse.Find(r => r.reserve_kind == "fr_wheat").reserve_count);
			Assert.Equal("ra_wood", play.state.user.board_orders[0].bo_reserve.reserve_kind);
			Assert.Contains("Coins/Amount: 515", screen);
			// The next order, for wood, is shown with 4 held against 3 needed.
			Assert.Contains("Order 0/Order/AmountLabel: 4/3", screen);
		}
	}

	[Fact]
	public void DiscardingAnOrderPutsItsReplacementOnCooldown()
	{
		using (var play = new Play())
		{
			play.Do("tap bl_trader", "wait 1");
			string screen = play.Do("click OrderUIController.discard");

			Assert.Equal("ra_wood", play.state.user.board_orders[0].bo_reserve.reserve_kind);
			Assert.NotNull(play.state.user.board_orders[0].bo_cooldown);
			// Discarding takes no goods, so the wheat stays at 6.
			Assert.Equal(6, play.state.user.warehouse.Find(r => r.reserve_kind == "fr_wheat").reserve_count);
			Assert.Contains("Order 0/Order/AmountLabel: 4/3", screen);
			Assert.Contains("Order 0/Order/CooldownLabel: ", screen);
		}
	}

	[Fact]
	public void SpeedingUpAnOrderCooldownCostsGoldAndMakesItCompletable()
	{
		using (var play = new Play())
		{
			play.Do("tap bl_trader", "wait 1", "click OrderUIController.discard");
			play.Do("click OrderUIController.cooldownSpeedup");

			Assert.Null(play.state.user.board_orders[0].bo_cooldown);
			// The cooldown speedup costs 1 of the 20 starting gold.
			Assert.Equal(19, play.state.user.gold);
			Assert.True((bool)play.Resolve("UIControllers.OrdersUIController").OrderPrototype.CompleteButton.interactable);
			play.Do("click OrderUIController.complete");
			// Completing the wood order then takes the 500 coins to 524.
			Assert.Equal(524, play.state.user.coin);
		}
	}

	[Fact]
	public void TappingAQuestOwnerShowsTheOwnersQuestsAndTargets()
	{
		using (var play = new Play())
		{
			string screen = play.Do("click QuestOwnerIconUIController.onClick q_rose_wheat");

			Assert.Contains("QuestOwnerUIController/KindLabel: qo_rose", screen);
			Assert.Contains("QuestTargetUIController(Clone)/Counter: 1/3", screen);
			Assert.Contains("QuestOwnerUIController/ForceCompletePrice/Amount: 2", screen);
		}
	}

	[Fact]
	public void AQueuedStoryIsShownFirstAndReportedReadWhenClosed()
	{
		// The story is queued before start, so it is shown ahead of the quest owner.
		using (var play = new Play(state => state.user.stories.Add("q_rose_house")))
		{
			string screen = play.Do("click QuestOwnerIconUIController.onClick q_rose_wheat");
			Assert.Contains("StoryUIController/StoryLabel: q_rose_house", screen);

			screen = play.Do("click StoryUIController.storyRead");
			Assert.Empty(play.state.user.stories);
			Assert.DoesNotContain("StoryUIController", screen);
		}
	}

	[Fact]
	public void CollectingAQuestRewardFinishesTheQuestAndStartsTheNextOne()
	{
		using (var play = new Play(state => completeTargets(state, "q_rose_wheat")))
		{
			string screen = play.Do("click QuestOwnerIconUIController.onClick q_rose_wheat");
			// The reward shows +50, taking 500 coins to 550.
			Assert.Contains("QuestRewardUIController/Reward/QuestRewardItemUIController(Clone)/NumberLabel: +50", screen);

			screen = play.Do("click QuestRewardUIController.collectReward");
			Assert.DoesNotContain(play.state.user.quests, q => q.qname == "q_rose_wheat");
			Assert.Equal(550, play.state.user.coin);
			Assert.Contains("Coins/Amount: 550", screen);
			Assert.Contains("QuestOwnerUIController/StoryBalloon/StoryLabel: q_rose_house", screen);

			screen = play.Do("click QuestOwnerUIController.hide", "tap bl_fox_den at 4,12 on location 0", "wait 1");
			Assert.Contains("QuestOwnerUIController/KindLabel: qo_fox", screen);
			Assert.DoesNotContain("StoryLabel", screen);
		}
	}

	[Fact]
	public void ForceCompletingAQuestForGoldRewardsItWithoutASecondRequest()
	{
		using (var play = new Play())
		{
			play.Do("click QuestOwnerIconUIController.onClick q_rose_wheat");
			play.Do("click QuestOwnerUIController.forceCompleteQuest", "click QuestOwnerUIController.hide");
			string screen = play.Do("click QuestRewardUIController.collectReward");

			// The force-complete price of 2 shown in the owner panel takes 20 gold to 18, and the
			// 550 coins show the +50 reward was paid.
			Assert.Equal(18, play.state.user.gold);
			Assert.Equal(550, play.state.user.coin);
			Assert.DoesNotContain(play.state.user.quests, q => q.qname == "q_rose_wheat");
			Assert.Contains("Coins/Amount: 550", screen);
			Assert.Contains("Gold/Amount: 18", screen);
		}
	}

	[Fact]
	public void AQuestHintClosesTheOwnerAndPointsAtASeedbedOfThePlant()
	{
		using (var play = new Play())
		{
			play.Do("click QuestOwnerIconUIController.onClick q_rose_wheat");
			// The hint closes the owner panel; after 2 s the tutorial arrow's game object must be
			// active.
			string screen = play.Do("click QuestTargetUIController.hintButtonTap", "wait 2");

			Assert.DoesNotContain("QuestOwnerUIController", screen);
			dynamic arrow = play.Resolve("UIControllers.TutorialArrowUIController");
			Assert.True((bool)arrow.gameObject.activeSelf);
		}
	}

	[Fact]
	public void TheTelescopeOpensTheGlobalQuestsMapWithTheFoxShakingOnTheCurrentQuest()
	{
		using (var play = new Play())
		{
			play.Do("tap bl_scope", "wait 1");
			// Run rather than Do, so Shakes is read straight after the click, before any wait.
			play.Run("click TelescopeUIController.OnFirstTimeQuestsButtonClick");
			bool shakes = (bool)play.Resolve("UIControllers.GlobalQuestsMapFoxChipUIController").Shakes;
			string screen = play.Do("wait 1");

			Assert.True(shakes);
			Assert.Contains("GlobalQuestsMapUIController/Fox Chip/Label: 1", screen);
			screen = play.Do("click GlobalQuestsMapFoxChipUIController.tapped");
			Assert.Contains("GlobalQuestsUIController/DescriptionLabel: g_first_star_desc", screen);
			Assert.Contains("GlobalQuestsUIController/Targets/QuestTargetUIController(Clone)/Counter: 0/1", screen);
		}
	}

	[Fact]
	public void ThePrinceHouseGivesAchievementThenCollectionRewards()
	{
		// The achievement's targets are done before start, so the prince house offers its reward.
		using (var play = new Play(state => completeTargets(state, "ach_gardener_1")))
		{
			string screen = play.Do("tap bl_prince_house", "wait 1");
			Assert.Contains("Achievements/Achievement/KindLabel", screen);

			play.Do("click AchievementUIContrtoller.collectButtonOnClick", "click PrinceHouseUIController.hide");
			Assert.Contains(play.state.user.quests, q => q.qname == "ach_gardener_2");
			// Collecting the achievement gives 2 gold (20 to 22) and the next achievement quest
			// appears; the collection then gives 5 more (27) and resets every element to 0.
			Assert.Equal(22, play.state.user.gold);

			screen = play.Do("tap bl_prince_house", "wait 1", "click CollectionUIController.collectReward");
			Assert.Equal(27, play.state.user.gold);
			Assert.All(play.state.user.collections[0].elements, e => Assert.Equal(0, e.amount));
			Assert.Contains("Gold/Amount: 27", screen);
		}
	}

	[Fact]
	public void ThrowingOutGoodsFromTheWarehouseFreesItsSpace()
	{
		using (var play = new Play())
		{
			play.Do("tap bl_storage", "wait 1", "click WarehouseItemUIController.throwOut");
			// The amount is raised and thrown out: wheat goes from 6 to 4, which frees 2 of the 15
			// places used, so 13/50 is shown.
			string screen = play.Do("click WarehouseThrowOutUIController.increaseAmountEnd", "click WarehouseThrowOutUIController.throwOut");

			Assert.Equal(4, play.state.user.warehouse.Find(r => r.reserve_kind == "fr_wheat").reserve_count);
			Assert.Contains("WarehouseUIController/CapacityLabel: 13/50", screen);
		}
	}

	[Fact]
	public void UpgradingTheWarehouseExtendsItsCapacity()
	{
		using (var play = new Play())
		{
			play.Do("tap bl_storage", "wait 1", "click WarehouseUIController.extendCapacity");
			string screen = play.Do("click WarehouseExtendCapacityUIController.extendCapacity");

			Assert.Equal(2, ((PBuilding)play.state.map.objects.Find(o => o.obj_kind == "bl_storage").obj_spec.value).b_level);
			// The upgrade costs 200 of the 500 coins and raises the capacity from 50 to 75.
			Assert.Equal(300, play.state.user.coin);
			Assert.Contains("WarehouseCapacityUIController/CapacityLabel: 15/75", screen);
		}
	}

	[Fact]
	public void AWarehouseUpgradeShortOfCoinsBuysTheShortfallForGoldFirst()
	{
		// Seeds 150 coins, short of the 200 price, so gold must cover the rest before the upgrade
		// spends every coin.
		using (var play = new Play(state => state.user.coin = 150))
		{
			play.Do("tap bl_storage", "wait 1", "click WarehouseUIController.extendCapacity");
			string screen = play.Do("click WarehouseExtendCapacityUIController.extendCapacity");

			Assert.Equal(2, ((PBuilding)play.state.map.objects.Find(o => o.obj_kind == "bl_storage").obj_spec.value).b_level);
			Assert.Equal(0, play.state.user.coin);
			Assert.True(play.state.user.gold < 20);
			Assert.Contains("Gold/Amount: " + play.state.user.gold, screen);
			Assert.Contains("WarehouseCapacityUIController/CapacityLabel: 15/75", screen);
		}
	}
}
