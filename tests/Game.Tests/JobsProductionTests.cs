/*
 * End-to-end production checks: the client is driven by text commands through PlayerGame against
 * an in-process GameServer, and the results are checked on the server's map objects, timed events
 * and warehouse as well as in the screen dump. Objects are looked up by their ids in the starting
 * map, such as 8 for the cow, 6 for the mill, and 9 and 10 for the empty and ripe seedbeds. Times
 * are compared with server.state.now with a few seconds of slack.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using proto.model;
using proto.tuples;
using Xunit;

public class JobsProductionTests : IDisposable
{
	readonly GameServer.Server server = GameServer.Server.Start(0);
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

	PObj obj(int id)
	{
		return server.state.map.objects.Find(o => o.obj_id == id);
	}

	/// <summary>
	/// Returns the map's timed event for an object, or null once nothing is pending for it, as
	/// after a speedup.
	/// </summary>
	PUmEvent timer(int id)
	{
		return server.state.map.events.Find(e => e.object_id == id);
	}

	int warehouse(string kind)
	{
		var kept = server.state.user.warehouse.Find(r => r.reserve_kind == kind);
		return kept == null ? 0 : kept.reserve_count;
	}

	const string emptySeedbed = "sb_first at 15,12 on location 0", ripeSeedbed = "sb_first at 16,12 on location 0";

	[Fact]
	public void DraggingAPlantOverAnEmptySeedbedPlantsItOnTheServerFromNow()
	{
		start();
		string panel = game.Run("tap " + emptySeedbed, "wait 1", "screen");
		game.Run("click SeedbedPlantUIController.dragged", "drag " + emptySeedbed + " to " + emptySeedbed, "wait 1");
		// Server time just after planting; the stored plant time must lie 0 to 5 s before it.
		double planted = server.state.now;
		string growingPanel = game.Run("wait 5", "tap " + emptySeedbed, "wait 1", "screen");

		Assert.Contains("panels: Plants", panel);
		var state = ((PSeedbed)obj(9).obj_spec.value).sb_state;
		Assert.Equal(PSeedbedState.GROWN, state.variance);
		var growing = (str_time)state.value;
		Assert.Equal("pl_wheat", growing.field_0);
		Assert.InRange(planted - growing.field_1, 0, 5);
		// Wheat grows in 30 s: planted at t = 1000, its timer event is due at 1030.
		Assert.Equal(growing.field_1 + 30, timer(9).time, 0);
		Assert.Contains("Speedup/ProgressLabel/Label: Growing", growingPanel);
		// Parses the seconds left from a line such as "Speedup/Clock: 25s" and accepts from 1 s
		// less to 2 s more than the event's remaining time.
		double left = double.Parse(System.Text.RegularExpressions.Regex.Match(growingPanel, @"Speedup/Clock: (\d+)s").Groups[1].Value);
		Assert.InRange(left, timer(9).time - server.state.now - 1, timer(9).time - server.state.now + 2);
	}

	[Fact]
	public void TheSickleDraggedOverARipeSeedbedHarvestsIt()
	{
		start();
		int wheat = warehouse("fr_wheat");
		string panel = game.Run("tap " + ripeSeedbed, "wait 1", "screen");
		string harvest = game.Run("click SeedbedSickleUIController.dragged", "drag " + ripeSeedbed + " to " + ripeSeedbed, "wait 1", "screen");
		// The Item(Clone) entries are tapped, after which the capacity label must equal the sum of
		// all reserves over 50.
		string stored = game.Run("tap Item(Clone)", "wait 1", "tap Item(Clone)", "wait 4", "screen");

		Assert.Contains("panels: Sickle", panel);
		Assert.Equal(PSeedbedState.FREE, ((PSeedbed)obj(10).obj_spec.value).sb_state.variance);
		Assert.Equal(wheat + 2, warehouse("fr_wheat"));
		Assert.Contains("+2 Wheat", harvest);
		Assert.Contains("CapacityLabel: " + server.state.user.warehouse.Sum(r => r.reserve_count) + "/50", stored);
	}
	const string cow = "an_cow at 12,8 on location 0", house = "bl_house at 15,1 on location 0", mill = "bl_mill at 12,1 on location 0";

	[Fact]
	public void FeedingTheCowStartsItsMealOnTheServerFromNow()
	{
		start();
		int wheat = warehouse("fr_wheat");
		game.Run("tap " + cow, "wait 1", "click ProducerPreproductionUIController.startProduction", "wait 1");

		var state = ((PAnimal)obj(8).obj_spec.value).a_state;
		Assert.Equal(PAnimalState.EATING, state.variance);
		// The EATING state holds the meal's start time: it lies 0 to 5 s before now, the timer is
		// due 60 s after it, and one wheat is used.
		Assert.InRange(server.state.now - (double)state.value, 0, 5);
		Assert.Equal((double)state.value + 60, timer(8).time, 0);
		Assert.Equal(wheat - 1, warehouse("fr_wheat"));
	}

	[Fact]
	public void SpeedingUpTheMealFinishesItForGold()
	{
		start();
		int gold = server.state.user.gold;
		game.Run("tap " + cow, "wait 1", "click ProducerPreproductionUIController.startProduction", "wait 1");
		string screen = game.Run("click ProducerSpeedupUIController.speedup", "wait 1", "screen");

		Assert.Equal(PAnimalState.WELL_FED, ((PAnimal)obj(8).obj_spec.value).a_state.variance);
		// The speedup ends the meal at once, so its timer event is gone.
		Assert.Null(timer(8));
		Assert.Equal(gold - 1, server.state.user.gold);
		Assert.Contains("Gold/Amount: " + (gold - 1), screen);
	}

	[Fact]
	public void AFinishedCraftIsCollectedByATap()
	{
		start();
		int flour = warehouse("ra_flour");
		game.Run("tap " + mill, "wait 1", "click CraftUIController.start", "wait 1", "click ProducerSpeedupUIController.speedup", "wait 1");
		// After the sped-up craft this tap collects it: the building's craft slot empties and one
		// flour is added.
		game.Run("tap " + mill, "wait 1");

		Assert.Null(((PBuilding)obj(6).obj_spec.value).b_spec.value);
		Assert.Equal(flour + 1, warehouse("ra_flour"));
	}

	[Fact]
	public void BuildingFromRuinsStartsTheConstructionFromNow()
	{
		start();
		int wood = warehouse("ra_wood");
		string panel = game.Run("tap " + house, "wait 1", "screen");
		game.Run("click ProducerPreproductionUIController.startProduction", "wait 1");

		Assert.Contains("Preproduction/Title/Label: House", panel);
		var state = ((PBuilding)obj(7).obj_spec.value).b_state;
		Assert.Equal(PBuildingState.IN_PROGRESS, state.variance);
		// The construction state holds its start time; the house takes 60 s and two wood.
		Assert.InRange(server.state.now - (double)state.value, 0, 5);
		Assert.Equal((double)state.value + 60, timer(7).time, 0);
		Assert.Equal(wood - 2, warehouse("ra_wood"));
	}

	[Fact]
	public void StartingACraftInTheMillTakesItsIngredients()
	{
		start();
		int wheat = warehouse("fr_wheat");
		string dialog = game.Run("tap " + mill, "wait 1", "screen");
		game.Run("click CraftUIController.start", "wait 1");

		Assert.Contains("ProductLabel: ra_flour", dialog);
		var craft = (PBuildingCraft)((PBuilding)obj(6).obj_spec.value).b_spec.value;
		Assert.Equal("cr_flour", craft.kind);
		// The mill's flour craft takes 3 wheat and runs 45 s from its start.
		Assert.InRange(server.state.now - craft.time, 0, 5);
		Assert.Equal(craft.time + 45, timer(6).time, 0);
		Assert.Equal(wheat - 3, warehouse("fr_wheat"));
	}

	[Fact]
	public void ChoppingTheBaobabCostsOneStardustAChop()
	{
		start();
		int stardust = server.state.user.stardust;
		const string baobab = "ga_baobab at 12,12 on location 0";
		string panel = game.Run("tap " + baobab, "wait 1", "screen");
		string chopped = game.Run("click GarbageChoppingUIController.dragged", "drag " + baobab + " to " + baobab, "wait 1", "screen");
		// After tapping the items, the baobab is chopped a second time: its resource goes 3, 2, 1
		// and each chop costs one stardust, 2 in all.
		string again = game.Run("wait 2", "tap Item(Clone)", "wait 1", "tap Item(Clone)", "wait 1", "click GarbageChoppingUIController.dragged", "drag " + baobab + " to " + baobab, "wait 1", "screen");
		// A drag of the view, and 3 s later no item is left on screen and no amount has gone
		// negative.
		string moved = game.Run("drag 640,200 to 640,360", "wait 3", "screen");

		Assert.Contains("Chopping/ResourceLabel: 3/3", panel);
		Assert.Contains("Chopping/ResourceLabel: 2/3", chopped);
		Assert.Contains("Stardust/Amount: " + (stardust - 1), chopped);
		Assert.Contains("Chopping/ResourceLabel: 1/3", again);
		Assert.Contains("Item(Clone)/icon: [ra_wood]", again);
		Assert.DoesNotContain("Item(Clone)/icon", moved);
		Assert.DoesNotContain("Amount: -1", moved);
		Assert.Equal(1, ((PGarbage)obj(11).obj_spec.value).ga_resource);
		Assert.Equal(stardust - 2, server.state.user.stardust);
	}

	[Fact]
	public void GarbageDueToGrowAtTheStartGrowsOnThePlanet()
	{
		// Counted before start(), so the one object added at login is the garbage that was due to
		// grow.
		int before = server.state.map.objects.Count;
		start();

		var grown = server.state.map.objects.Skip(before).Single();
		Assert.StartsWith("ga_", grown.obj_kind);
		// The next growth is scheduled after the current server time.
		Assert.True(server.state.map.nearest_garbage_grow_time > server.state.now);
		Assert.Contains(grown.obj_kind + " at " + grown.obj_pos.field_0 + "," + grown.obj_pos.field_1 + " on location 0", game.Screen);
	}

	[Fact]
	public void StardustDueToFallLandsOnObjectsAndATapCollectsIt()
	{
		// Moves the last stardust time back by one full cooldown, so a fall is due as the client
		// starts.
		server.state.user.stardust_last_time -= server.state.dict.references_info.stardust_cooldown;
		start();
		var trader = obj(3);
		// Read before the tap: stardust has landed on the trader, object 3.
		bool fell = ((PBuilding)trader.obj_spec.value).b_stardust.HasValue;
		int stardust = server.state.user.stardust;
		game.Run("tap bl_trader at 7,0 on location 0", "wait 1");

		Assert.True(fell);
		Assert.Null(((PBuilding)trader.obj_spec.value).b_stardust);
		Assert.Equal(stardust + 1, server.state.user.stardust);
	}
}
