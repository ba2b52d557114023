/*
 * Exercises the planet view of the game by driving the player with text commands and inspecting
 * the live game objects through reflection. It compares the client objects with the in-process
 * server's map and user state. Session loads the player, game and engine assemblies in a fresh
 * context and waits for the home screen. It also offers helpers to find types, resolve services
 * from the game's container, read member paths and call methods by name. The class field creates a
 * new session for every test; tests that need seeded server data dispose it and build another with
 * a seed callback.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

public class JobsWorldTests : IDisposable
{
	/// <summary>
	/// A started player against an in-process server, the game loaded afresh in its own load context; the game's
	/// objects are reached by reflection.
	/// </summary>
	class Session : IDisposable
	{
		public readonly GameServer.Server server = GameServer.Server.Start(0);
		/// <summary>
		/// A unique temporary data folder per session, deleted in Dispose.
		/// </summary>
		readonly string dataPath = Path.Combine(Path.GetTempPath(), "jobs-world-" + Guid.NewGuid().ToString("N"));
		readonly Assembly game, engine;
		readonly object player;
		readonly MethodInfo run;

		public Session(Action<GameServer.GameState> seed = null)
		{
			if (seed != null)
				seed(server.state);
			// Every assembly comes from this context, so reflection below reaches the same types
			// the running game uses.
			var context = new NewProcess();
			Type playerType = context.LoadFromAssemblyName(new AssemblyName("Player")).GetType("GamePlayer.Player");
			game = context.LoadFromAssemblyName(new AssemblyName("Game"));
			engine = context.LoadFromAssemblyName(new AssemblyName("UnityEngine"));
			engine.GetType("UnityEngine.Application").GetField("persistentDataPath").SetValue(null, dataPath);
			player = playerType.GetMethod("Start").Invoke(null, new object[] { "127.0.0.1:" + server.Port });
			run = playerType.GetMethod("Run");
			string screen = "";
			// Waits up to 40 rounds of half a second until the coin counter shows and the loading
			// screen is gone. Unlike the social tests, the wait and the screen are two separate
			// Run calls.
			for (int i = 0; i < 40 && !(screen.Contains("Coins/Amount") && !screen.Contains("Loading Screen")); i++)
			{
				Run("wait 0.5");
				screen = Run("screen");
			}
		}

		public string Run(params string[] commands)
		{
			// Runs each command in order and joins their outputs, so request names logged during
			// waits appear in the result.
			return string.Concat(commands.Select(c => (string)run.Invoke(player, new object[] { c })));
		}

		public Type Type(string name)
		{
			// Looks in the game assembly first and falls back to the engine, returning null if
			// neither has the type.
			return game.GetType(name) ?? engine.GetType(name);
		}

		public object Resolve(string typeName)
		{
			// Calls the container's static Resolve(Type, string) with a null second argument for
			// the service of the named type.
			return Type("IoC.IoCContainer").GetMethod("Resolve", new[] { typeof(Type), typeof(string) }).Invoke(null, new object[] { Type(typeName), null });
		}

		public static object Get(object target, string path)
		{
			// Follows a dotted path such as "Model.Position", reading one member per segment from
			// the value of the previous one.
			foreach (string name in path.Split('.'))
			{
				// The member is looked up type by type up the base chain, because DeclaredOnly
				// with NonPublic finds private members only on the type that declares them.
				for (Type t = target.GetType(); ; t = t.BaseType)
				{
					var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
					PropertyInfo property = t.GetProperty(name, flags);
					FieldInfo field = t.GetField(name, flags);
					if (property == null && field == null)
						continue;
					// A property wins over a field of the same name. A null value ends up returned
					// only if it comes from the last segment.
					target = property != null ? property.GetValue(target) : field.GetValue(target);
					break;
				}
			}
			return target;
		}

		public static object Call(object target, string method, params object[] args)
		{
			// Picks the first method with a matching name and argument count, without checking
			// parameter types, so same-count overloads resolve to whichever is listed first.
			return target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
		}

		public void Dispose()
		{
			// The player quits before the server stops, then the data folder is removed if it was
			// created.
			Run("quit");
			server.Dispose();
			if (Directory.Exists(dataPath))
				Directory.Delete(dataPath, true);
		}
	}

	/// <summary>
	/// xUnit builds a fresh class instance per test, so every test starts from a new session and
	/// server.
	/// </summary>
	Session session = new Session();

	public void Dispose()
	{
		session.Dispose();
	}

	object top()
	{
		// Returns the gesture context on top of the manager's stack, which tells which camera or
		// arrangement mode is active.
		return Session.Call(session.Resolve("Controllers.GesturesContextManager"), "peekContext");
	}

	IEnumerable all(string typeName)
	{
		// Selects the non-generic FindObjectsOfType(Type) overload so it can be given a type found
		// by reflection.
		var find = session.Type("UnityEngine.Object").GetMethods().First(m => m.Name == "FindObjectsOfType" && m.GetParameters().Length == 1 && !m.IsGenericMethod);
		return (IEnumerable)find.Invoke(null, new object[] { session.Type(typeName) });
	}

	static string xy(object vector)
	{
		// The invariant culture keeps a decimal point in the coordinates, for example "640.5,360",
		// whatever the machine's locale.
		var c = System.Globalization.CultureInfo.InvariantCulture;
		return ((float)Session.Get(vector, "x")).ToString(c) + "," + ((float)Session.Get(vector, "y")).ToString(c);
	}

	/// <summary>The screen point of the shown shop item of the kind, as the tap command takes it.</summary>
	string shopItem(string kind)
	{
		foreach (object view in all("Shop.ShopItemView"))
		{
			// A shop item is either a purchasable object or a special offer; whichever model is
			// set supplies its kind.
			object model = Session.Get(view, "viewModel.purchasableObjectModel") ?? Session.Get(view, "viewModel.specialModel");
			if (model != null && (string)Session.Get(model, "Kind") == kind)
				return xy(Session.Get(view, "icon.transform.position"));
		}
		// Throws rather than returning null so a missing item stops the test here, not at a later
		// tap.
		throw new InvalidOperationException("no shop item " + kind);
	}

	/// <summary>The client's object of the kind with the server's id, as "X,Y@Location id".</summary>
	string clientObject(string kind, int id)
	{
		// Searches both decor and garbage controllers and matches on kind and id, so ids shared
		// across kinds do not mix.
		object controller = all("Controllers.DecorController").Cast<object>().Concat(all("Controllers.GarbageController").Cast<object>())
			.FirstOrDefault(c => (string)Session.Get(c, "Model.Kind") == kind && (int)Session.Get(c, "Model.Id") == id);
		// The format matches the proto overload of position, so client and server strings can be
		// compared directly, such as "10,0@0 13".
		return controller == null ? null : position(Session.Get(controller, "Model.Position")) + " " + id;
	}

	static string position(object p)
	{
		// Client positions carry no id, so this yields only "X,Y@Location".
		return Session.Get(p, "X") + "," + Session.Get(p, "Y") + "@" + Session.Get(p, "Location");
	}

	static string position(proto.model.PObj o)
	{
		// The tuple fields are x, y and location, followed by the object id, as in "9,10@0 14".
		return o.obj_pos.field_0 + "," + o.obj_pos.field_1 + "@" + o.obj_pos.field_2 + " " + o.obj_id;
	}

	proto.model.PObj serverObject(string kind, int except = -1)
	{
		// Takes the last object of the kind and skips the id given, so passing 13 ignores the
		// pre-existing bench at 10,0 and finds the newly bought one.
		return session.server.state.map.objects.LastOrDefault(o => o.obj_kind == kind && o.obj_id != except);
	}

	string toPlanetView()
	{
		// A pinch factor above one zooms from space into planet view.
		return session.Run("pinch 640,360 1.5", "wait 0.5");
	}

	[Fact]
	public void PinchingInAndOutSwitchesTheCameraBetweenSpaceAndPlanetView()
	{
		Assert.Equal("CameraSpaceViewGesturesContext", top().GetType().Name);

		toPlanetView();
		Assert.Equal("CameraPlanetViewGesturesContext", top().GetType().Name);
		session.Run("pinch 640,360 1.2", "wait 0.2");
		object settings = Session.Call(session.Resolve("ISettingsManager"), "getSettings");
		Assert.Equal("Planet", Session.Get(settings, "cameraState").ToString());
		// The zoom is compared to three decimal places.
		Assert.Equal(0.2f, (float)Session.Get(settings, "cameraZoom"), 3);

		session.Run("pinch 640,360 0.5", "wait 0.2");
		// A pinch of 0.5 enters the overcome context first, and a further pinch of 0.2 completes
		// the return to space view.
		Assert.Equal("CameraPlanetViewOvercomeGesturesContext", top().GetType().Name);
		session.Run("pinch 640,360 0.2", "wait 2");
		Assert.Equal("CameraSpaceViewGesturesContext", top().GetType().Name);
		Assert.Equal("Space", Session.Get(Session.Call(session.Resolve("ISettingsManager"), "getSettings"), "cameraState").ToString());
	}

	[Fact]
	public void TappingFreeGroundFliesThePrinceToThatCell()
	{
		toPlanetView();
		object target = Session.Call(session.Resolve("Controllers.WorldController"), "screenToPosition", Activator.CreateInstance(session.Type("UnityEngine.Vector2"), 640f, 360f));
		// The screen centre maps to cell 9,9 on location 0, so tapping the centre should fly the
		// prince there.
		Assert.Equal("9,9@0", position(target));

		session.Run("tap 640,360", "wait 4");

		object prince = session.Resolve("Controllers.PrinceController");
		Assert.Equal("9,9@0", position(Session.Get(prince, "position")));
		Assert.Equal("Standing", Session.Get(prince, "state").ToString());
	}

	[Fact]
	public void ABenchBoughtInTheShopIsPlacedAndTakesTheServersId()
	{
		toPlanetView();
		session.Run("click ShopController.onShopButtonClick", "wait 0.1", "tap shop_decor", "wait 0.1");
		session.Run("tap " + shopItem("dc_bench"), "wait 0.1");
		Assert.Equal("ObjectPurchaseArrangementGestureContext", top().GetType().Name);

		string log = session.Run("click ArrangementButtonsUIController.ok", "wait 0.5");

		Assert.Contains("BuyObjectRequest", log);
		// The bought bench must be a new server object, not the existing one with id 13, and the
		// client object must use the server's id and cell.
		var bought = serverObject("dc_bench", 13);
		Assert.NotNull(bought);
		Assert.Equal(position(bought), clientObject("dc_bench", bought.obj_id));
		// The coin total after buying is checked both on the server and on screen.
		Assert.Equal(470, session.server.state.user.coin);
		Assert.Contains("Coins/Amount: 470", session.Run("screen"));
	}

	[Fact]
	public void ATappedBenchGoesAboveTheCentreWhenTheCentreAndTheCellBelowAreTaken()
	{
		session.Dispose();
		session = new Session(state => {
			// Seeding puts the mailbox on the centre cell 9,9 and the existing bench on 9,8, so
			// the new bench can only go to 9,10.
			state.map.objects.Find(o => o.obj_kind == "bl_mailbox").obj_pos = proto.model.PPos.Create(9, 9, 0);
			state.map.objects.Find(o => o.obj_kind == "dc_bench").obj_pos = proto.model.PPos.Create(9, 8, 0);
		});
		toPlanetView();
		session.Run("click ShopController.onShopButtonClick", "wait 0.1", "tap shop_decor", "wait 0.1");
		session.Run("tap " + shopItem("dc_bench"), "wait 0.1", "click ArrangementButtonsUIController.ok", "wait 0.5");

		Assert.StartsWith("9,10@0 ", position(serverObject("dc_bench", 13)));
	}

	[Fact]
	public void ASpecialShopItemIsBoughtForGoldIntoTheWarehouse()
	{
		toPlanetView();
		session.Run("click ShopController.onShopButtonClick", "wait 0.1", "tap shop_special", "wait 0.1");

		string log = session.Run("tap " + shopItem("ra_jam"), "wait 0.5");

		Assert.Contains("BuyResourcesRequest", log);
		Assert.Equal(17, session.server.state.user.gold);
		Assert.Contains(session.server.state.user.warehouse, r => r.reserve_kind == "ra_jam" && r.reserve_count == 1);
		Assert.Contains("Gold/Amount: 17", session.Run("screen"));
	}

	[Fact]
	public void MissingFoodIsBoughtForGoldAndTheFeedingGoesOn()
	{
		session.Dispose();
		// Removing all wheat leaves the cow unable to eat, which opens the not-enough-resources
		// panel.
		session = new Session(state => state.user.warehouse.RemoveAll(r => r.reserve_kind == "fr_wheat"));
		toPlanetView();
		session.Run("tap an_cow at 12,8 on location 0", "wait 2");
		string shown = session.Run("click ProducerPreproductionUIController.startProduction", "wait 0.2", "screen");
		Assert.Contains("NotEnoughResourcesUIController", shown);
		Assert.Contains("NotEnoughResourcesUIController/resourcesContainer/ResourcePrototype(Clone)/Icon: [fr_wheat]", shown);

		string log = session.Run("click NotEnoughResourcesUIController.buy", "wait 0.5");

		// The purchase request must be logged before the production request, showing that feeding
		// continues only after buying.
		Assert.True(log.IndexOf("BuyResourcesRequest") >= 0 && log.IndexOf("StartProductionRequest") > log.IndexOf("BuyResourcesRequest"), log);
		Assert.Equal(proto.model.PAnimalState.EATING, ((proto.model.PAnimal)session.server.state.map.objects.Find(o => o.obj_kind == "an_cow").obj_spec.value).a_state.variance);
		// The bought wheat is used up at once, so none remains in the warehouse.
		Assert.DoesNotContain(session.server.state.user.warehouse, r => r.reserve_kind == "fr_wheat");
		Assert.Equal(18, session.server.state.user.gold);
		Assert.Contains("Gold/Amount: 18", session.Run("screen"));
	}

	[Fact]
	public void MovingABenchByLongPressAndDragSendsItsNewCell()
	{
		toPlanetView();
		session.Run("longpress dc_bench at 10,0 on location 0", "wait 0.1");
		Assert.Equal("ObjectPreArrangementGesturesContext", top().GetType().Name);
		// Completing the press progress by click skips waiting for the long-press timer.
		session.Run("click ObjectPreArrangementGesturesContext.pressProgressComplete", "wait 0.1");

		string log = session.Run("drag dc_bench at 10,0 on location 0 to 640,360", "release 640,360", "wait 0.1", "click ArrangementButtonsUIController.ok", "wait 0.5");

		Assert.Contains("MoveObjectRequest", log);
		var bench = session.server.state.map.objects.Find(o => o.obj_id == 13);
		// The bench must have left 10,0, and the client must agree with the server about its new
		// cell.
		Assert.NotEqual("10,0@0 13", position(bench));
		Assert.Equal(position(bench), clientObject("dc_bench", 13));
	}

	[Fact]
	public void SellingABenchRemovesItAndPaysItsSellPrice()
	{
		toPlanetView();
		session.Run("tap dc_bench at 10,0 on location 0", "wait 2");

		string log = session.Run("click DecorSellUIController.sell", "wait 0.1", "click SellObjectUIController.sell", "wait 0.5");

		Assert.Contains("SellObjectRequest", log);
		Assert.Null(serverObject("dc_bench"));
		Assert.Null(clientObject("dc_bench", 13));
		// Selling removes the bench on both sides and adds its sell price to the coins.
		Assert.Equal(510, session.server.state.user.coin);
		Assert.Contains("Coins/Amount: 510", session.Run("screen"));
	}

	[Fact]
	public void UnlockingALocationOpensItWithItsObjects()
	{
		toPlanetView();

		// The "@Location 2" suffix targets the unlock on location 2.
		string log = session.Run("click WorldController.unlockLocation @Location 2", "wait 0.5");

		Assert.Contains("LocationUnlockRequest", log);
		Assert.Contains(2, session.server.state.map.expansions);
		Assert.Equal(200, session.server.state.user.coin);
		object location = Session.Call(session.Resolve("Controllers.WorldController"), "getLocation", 2);
		Assert.False((bool)Session.Get(location, "Model.Locked"));
		// A stone on the newly opened location must also exist on the client at the server's cell.
		var stone = session.server.state.map.objects.Find(o => o.obj_kind == "ga_stone" && o.obj_pos.field_2 == 2);
		Assert.Equal(position(stone), clientObject("ga_stone", stone.obj_id));
	}

	[Fact]
	public void FertilizerAppliedWhereTheAreaIsDroppedGrowsGarbageThere()
	{
		toPlanetView();
		int before = session.server.state.map.objects.Count;
		// The first drag pans the camera before the shop opens.
		session.Run("drag 640,200 to 640,360", "click ShopController.onShopButtonClick", "wait 0.1", "tap shop_special", "wait 0.1");
		session.Run("tap " + shopItem("fr_woods_grow"), "wait 0.1");
		Assert.Equal("FertilizerAreaArrangementGesturesContext", top().GetType().Name);
		session.Run("drag FertilizerAreaUIController/Icon to 900,200", "wait 0.1");
		// Reads the cell under the drop point now, so the grown objects can be checked against it.
		object dropped = Session.Call(session.Resolve("Controllers.WorldController"), "screenToPosition", Activator.CreateInstance(session.Type("UnityEngine.Vector2"), 900f, 200f));

		string log = session.Run("click FertilizerAreaUIController.arrangementAccepted", "wait 0.5");

		Assert.Contains("BuyObjectRequest", log);
		// Objects appended after the recorded count are the ones the fertilizer created; exactly
		// three are expected.
		var grown = session.server.state.map.objects.Skip(before).ToList();
		Assert.Equal(3, grown.Count);
		foreach (var tree in grown)
		{
			Assert.Equal(position(tree), clientObject("ga_baobab", tree.obj_id));
			// Each grown tree lies within two cells of the drop cell in both directions.
			Assert.InRange(tree.obj_pos.field_0, (int)Session.Get(dropped, "X") - 2, (int)Session.Get(dropped, "X") + 2);
			Assert.InRange(tree.obj_pos.field_1, (int)Session.Get(dropped, "Y") - 2, (int)Session.Get(dropped, "Y") + 2);
		}
		Assert.Equal(19, session.server.state.user.gold);
	}

	[Fact]
	public void AMoveDroppedOnAnotherObjectPutsTheBenchBackAndSendsNothing()
	{
		toPlanetView();
		session.Run("longpress dc_bench at 10,0 on location 0", "click ObjectPreArrangementGesturesContext.pressProgressComplete", "wait 0.1");

		// Dropping onto the mailbox's cell is a blocked spot, so no move request is sent and the
		// bench returns to 10,0.
		string log = session.Run("drag dc_bench at 10,0 on location 0 to bl_mailbox at 8,8 on location 0", "release 640,360", "wait 0.1",
			"click ArrangementButtonsUIController.ok", "wait 0.5");

		Assert.DoesNotContain("MoveObjectRequest", log);
		Assert.Equal("10,0@0 13", clientObject("dc_bench", 13));
		Assert.Equal("10,0@0 13", position(session.server.state.map.objects.Find(o => o.obj_id == 13)));
		Assert.Equal("CameraPlanetViewGesturesContext", top().GetType().Name);
	}

	[Fact]
	public void ALocationTooDearForTheCoinsStaysLockedAndNothingIsSent()
	{
		session.Dispose();
		// With 299 coins the unlock is refused on the client, so no request is sent and the
		// location stays locked.
		session = new Session(state => state.user.coin = 299);
		toPlanetView();

		string log = session.Run("click WorldController.unlockLocation @Location 2", "wait 0.5");

		Assert.DoesNotContain("LocationUnlockRequest", log);
		object location = Session.Call(session.Resolve("Controllers.WorldController"), "getLocation", 2);
		Assert.True((bool)Session.Get(location, "Model.Locked"));
		Assert.DoesNotContain(2, session.server.state.map.expansions);
		Assert.Contains("Coins/Amount: 299", session.Run("screen"));
	}
}
