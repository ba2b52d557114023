/*
 * End-to-end checks that drive the game client through PlayerGame against an in-process GameServer
 * and assert on both the returned screen text and server.state. xUnit builds a new instance of the
 * class for each test, so each test gets its own server from the field initializer and is torn
 * down by Dispose. A test that seeds server.state does so before start(), so the client sees that
 * state from its first load.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using proto.model;
using Xunit;

public class JobsExtraTests : IDisposable
{
	/// <summary>
	/// Port 0 is passed to Start, and the port actually used is read back through server.Port.
	/// </summary>
	readonly GameServer.Server server = GameServer.Server.Start(0);
	/// <summary>
	/// This stays null until start(), so Dispose still stops the server in a test that never starts
	/// the client.
	/// </summary>
	PlayerGame game;

	PlayerGame start()
	{
		return game = new PlayerGame(server.Port);
	}

	public void Dispose()
	{
		if (game != null)
			game.Dispose();
		server.Dispose();
	}

	PObj obj(string kind)
	{
		return server.state.map.objects.Find(o => o.obj_kind == kind);
	}

	int warehouse(string kind)
	{
		var kept = server.state.user.warehouse.Find(r => r.reserve_kind == kind);
		return kept == null ? 0 : kept.reserve_count;
	}

	/// <summary>
	/// Objects are named as kind, tile and location, the same form that tap commands and the screen
	/// dump use.
	/// </summary>
	const string pond = "bl_pond at 8,4 on location 0";

	[Fact]
	public void FishingWithWheatCatchesTwoFishAfterASpeedup()
	{
		start();
		int gold = server.state.user.gold;
		string dialog = game.Run("tap " + pond, "wait 1", "screen");
		string fishing = game.Run("tap Catch Button", "wait 1", "tap " + pond, "wait 1", "screen");
		// The craft is read before the speedup while the pond still holds it; after the final tap
		// its b_spec.value is null.
		var craft = (PBuildingCraft)((PBuilding)obj("bl_pond").obj_spec.value).b_spec.value;
		game.Run("tap Speedup Button", "wait 1", "tap " + pond, "wait 2");

		Assert.Contains("panels: Fishing", dialog);
		// The counter reads held/needed: 6 wheat held and 1 needed, so 6 - 1 = 5 wheat remain
		// after the catch.
		Assert.Contains("Fishing/Scroll/Baits/Bait(Clone)/counter: 6/1", dialog);
		Assert.Contains("Fishing/Catch/catchItemsContainer/Catch Item(Clone)/amount: 2", dialog);
		Assert.Contains("Fishing/Catch/timeText: 1m 0s", dialog);
		Assert.Equal("cr_fish_wheat", craft.kind);
		Assert.DoesNotContain("Fishing", fishing.Split('\n').First(line => line.StartsWith("panels:")));
		Assert.Contains("PondUIControllersBank/Speedup/catchItemsContainer/Catch Item(Clone)/amount: 2", fishing);
		Assert.Equal(gold - 1, server.state.user.gold);
		Assert.Equal(5, warehouse("fr_wheat"));
		Assert.Equal(2, warehouse("ra_fish"));
		Assert.Null(((PBuilding)obj("bl_pond").obj_spec.value).b_spec.value);
	}

	[Fact]
	public void ABaitThePlayerHasNoneOfOffersToBuyItAndStartsNoFishing()
	{
		server.state.user.ubase.level = 3;
		start();
		game.Run("tap " + pond, "wait 2");
		// Taps the bait whose counter reads 0/1, none held against 1 needed; selecting it switches
		// the timer to 2m and the catch to one fish.
		string bread = game.Run("tap 0/1", "wait 0.5", "screen");
		string offer = game.Run("tap Catch Button", "wait 1", "screen");

		Assert.Contains("Fishing/Catch/timeText: 2m 0s", bread);
		Assert.Contains("Fishing/Catch/catchItemsContainer/Catch Item(Clone)/amount: 1", bread);
		// With none of that bait held, Catch opens the not-enough-resources panel, no craft starts
		// and no flour appears.
		Assert.Contains("NotEnoughResourcesUIController", offer.Split('\n').First(line => line.StartsWith("panels:")));
		Assert.Null(((PBuilding)obj("bl_pond").obj_spec.value).b_spec.value);
		Assert.Equal(0, warehouse("ra_flour"));
	}

	[Fact]
	public void ClearingTheOvergrownPondMakesTheServerPlaceThePondForFishing()
	{
		// Before start(), the pond object is turned into thorn garbage of kind ga_thorn_pond, so
		// the client first loads an overgrown pond.
		var thorns = obj("bl_pond");
		thorns.obj_kind = "ga_thorn_pond";
		thorns.obj_spec = PObjSpec.Create(PObjSpec.OS_GARBAGE, PGarbage.Create(PGarbageType.Create(PGarbageType.THORN), 4, 1, null));
		start();
		const string overgrown = "ga_thorn_pond at 8,4 on location 0";
		bool shown = game.Object("OvergrownPond").Item1;
		string cleared = game.Run("tap " + overgrown, "wait 1", "click GarbageChoppingUIController.dragged", "drag " + overgrown + " to " + overgrown, "wait 2", "tap Item(Clone)", "wait 6", "screen");

		Assert.True(shown);
		Assert.Null(obj("ga_thorn_pond"));
		Assert.Equal(PBuildingSpec.CRAFT, ((PBuilding)obj("bl_pond").obj_spec.value).b_spec.variance);
		Assert.Contains(pond, cleared);
		Assert.DoesNotContain(overgrown, cleared);
		Assert.False(game.Object("OvergrownPond").Item1);
		Assert.Contains("CapacityLabel: 16/50", cleared);
	}

	[Fact]
	public void TappingTheTigerAngersItsBalloonForFourSeconds()
	{
		start();
		string angry = game.Run("tap bl_tiger at 1,16 on location 0", "wait 1", "screen");
		// This is checked 1 + 3.5 = 4.5 s after the tap, past the four seconds.
		string calm = game.Run("wait 3.5", "screen");
		game.Run("pause", "resume", "wait 3", "pinch 640,360 1.5", "wait 2");
		string again = game.Run("tap bl_tiger at 1,16 on location 0", "wait 1", "screen");

		// Single also requires exactly one balloon label on screen; the text after the first ": "
		// must be one of the five lines.
		string balloon = angry.Split('\n').Single(line => line.Contains("TigerSpeechBalloonView/text/Label: "));
		Assert.Contains(balloon.Substring(balloon.IndexOf(": ") + 2).Trim(), new[] { "Grrr!", "Leave me alone!", "I'm not a cat!", "Don't touch my stripes!", "Go away!" });
		Assert.DoesNotContain("TigerSpeechBalloonView", calm);
		Assert.Contains("TigerSpeechBalloonView/text/Label: ", again);
	}

	[Fact]
	public void TheFoxWaitsByItsDenWhileItHasQuestsAndLeavesAfterTheLast()
	{
		// The fox-milk quest's first target is reset open and the cow is seeded well fed, so after
		// the cow is tapped the den offers the reward.
		server.state.user.quests.Find(q => q.qname == "q_fox_milk").qtargets[0] = PQuestTarget.Create(PQuestTarget.QTOPEN, 1);
		((PAnimal)obj("an_cow").obj_spec.value).a_state = PAnimalState.Create(PAnimalState.WELL_FED, null);
		start();
		var fox = game.Object("Fox");
		const string foxDen = "bl_fox_den at 4,12 on location 0";
		string quest = game.Run("tap " + foxDen, "wait 1", "screen");
		game.Run("click QuestOwnerUIController.hide", "tap an_cow at 12,8 on location 0", "wait 2");
		string den = game.Run("tap " + foxDen, "wait 1", "screen");
		game.Run("click QuestRewardUIController.collectReward", "wait 2");

		Assert.Equal(Tuple.Create(true, "Location 0"), fox);
		Assert.Contains("QuestTargetUIController(Clone)/HintButtonLabel: collect_bt", quest);
		Assert.Contains("QuestRewardUIController/OwnerKindLabel: qo_fox", den);
		Assert.DoesNotContain(server.state.user.quests, q => q.qname == "q_fox_milk");
		Assert.False(game.Object("Fox").Item1);
	}

	[Fact]
	public void ALevelUpOpensTheLockedBridgeForRepairAndTheRoseGrowsWithItsOwner()
	{
		// Only q_rose_wheat is kept, with its first target done, and the player is left at 149
		// exp, so collecting its reward raises the level to 3.
		server.state.user.quests.RemoveAll(q => q.qname != "q_rose_wheat");
		server.state.user.quests[0].qtargets[0] = PQuestTarget.Create(PQuestTarget.QTDONE, null);
		server.state.user.ubase.exp = 149;
		server.state.user.quest_owners.Find(o => o.kind == "qo_rose").exp = 15;
		start();
		string locked = game.Run("tap bl_bridge at 18,16 on location 0", "wait 1", "screen");
		bool stageOne = game.Object("Location 0/bl_rose/Stages/1").Item1;
		var icon = game.Object("Location 0/bl_bridge/Icon/Ruins(Clone)");
		string levelup = game.Run("click GesturesContextManager.popContext", "click QuestOwnerIconUIController.onClick q_rose_wheat", "wait 1", "click QuestRewardUIController.collectReward", "wait 2", "screen");

		Assert.Contains("lockedObjectUIController/LevelConstraint/levelText: 3", locked);
		Assert.Contains("lockedObjectUIController/TextConstraint/Label: Repair it to cross the ravine", locked);
		Assert.True(stageOne);
		Assert.Contains("LevelupUIController/LevelLabel: 3", levelup);
		Assert.Null(icon);
		Assert.Equal(Tuple.Create(true, "Icon"), game.Object("Location 0/bl_bridge/Icon/Ruins(Clone)"));
		Assert.False(game.Object("Location 0/bl_rose/Stages/1").Item1);
		Assert.True(game.Object("Location 0/bl_rose/Stages/2").Item1);
	}

	[Fact]
	public void AnOrderWhoseCooldownEndedOnTheServerIsReadyWithTheNextReply()
	{
		start();
		string cooling = game.Run("tap bl_trader at 7,0 on location 0", "wait 1", "click OrderUIController.discard", "wait 1", "screen");
		// Moves the discarded order's cooldown back by one full board_order_cooldown, so on the
		// server it has already ended while the client still shows it counting.
		server.state.user.board_orders[0].bo_cooldown -= server.state.dict.references_info.board_order_cooldown;
		// Feeding the cow only serves to get a server reply; that reply carries
		// PUserEvent.BOARD_ORDERS, and by then the server has cleared bo_cooldown.
		string fed = game.Run("click OrdersUIController.hide", "tap an_cow at 12,8 on location 0", "wait 1", "click ProducerPreproductionUIController.startProduction", "wait 1");
		string ready = game.Run("tap bl_trader at 7,0 on location 0", "wait 1", "screen");

		Assert.Contains("Order 0/Order/CooldownLabel: ", cooling);
		Assert.Null(server.state.user.board_orders[0].bo_cooldown);
		Assert.Contains("PUserEvent.BOARD_ORDERS", fed);
		Assert.DoesNotContain("Order 0/Order/CooldownLabel: ", ready);
	}

	[Fact]
	public void TheThirdWheatHarvestedInTheTutorialIsCountedByTheServerAndReported()
	{
		// Seeds the tutorial stage one step before b_wheat_harvested3, the value the harvest must
		// move it to.
		server.state.user.stage = "b_wheat_harvested2";
		start();
		const string ripe = "sb_first at 16,12 on location 0";
		string harvest = game.Run("tap " + ripe, "wait 1", "click SeedbedSickleUIController.dragged", "drag " + ripe + " to " + ripe, "wait 2");

		Assert.Equal("b_wheat_harvested3", server.state.user.stage);
		Assert.Contains("4WheatCollected", harvest);
	}
}
