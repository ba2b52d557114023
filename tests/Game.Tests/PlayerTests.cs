/*
 * Starts an in-process server, loads the player afresh in a NewProcess load context with its own
 * temporary data folder, and polls its screen. It waits until the server's coin count and each map
 * object appear and the loading screen is gone.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using proto.model;
using Xunit;

public class PlayerTests : IDisposable
{
	/// <summary>
	/// A new server on a free port for each test instance, disposed with it.
	/// </summary>
	readonly GameServer.Server server = GameServer.Server.Start(0);

	public void Dispose()
	{
		server.Dispose();
	}

	[Fact]
	public void PlayerStartsAndReachesTheBuiltWorld()
	{
		var process = new NewProcess();
		process.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Application").GetField("persistentDataPath").SetValue(null, Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid()));
		Type playerType = process.LoadFromAssemblyName(new AssemblyName("Player")).GetType("GamePlayer.Player");
		object player = playerType.GetMethod("Start").Invoke(null, new object[] { "127.0.0.1:" + server.Port });
		Func<string, string> run = command => (string)playerType.GetMethod("Run").Invoke(player, new object[] { command });
		string coins = "Coins/Amount: " + server.state.user.coin;
		string screen = "";
		// At most 20 one-second waits; the asserts below then show which part never appeared.
		for (int i = 0; i < 20 && !(screen.Contains(coins) && !screen.Contains("Loading Screen") && objects().All(line => line.IsMatch(screen))); i++) {
			run("wait 1");
			screen = run("screen");
		}

		Assert.Contains(coins, screen);
		Assert.Contains("Gold/Amount: " + server.state.user.gold, screen);
		Assert.DoesNotContain("Loading Screen", screen);
		foreach (Regex line in objects())
			Assert.Matches(line, screen);
	}

	/// <summary>The server's objects as the screen lists them, the garbage grown at the start among them.</summary>
	Regex[] objects()
	{
		// The server state is locked while the map is read. Each object becomes a pattern of its
		// kind, any suffix, and its three position fields.
		lock (server.state)
			return server.state.map.objects.Select(o => new Regex("  " + o.obj_kind + @"\S* at " + o.obj_pos.field_0 + "," + o.obj_pos.field_1 + " on location " + o.obj_pos.field_2)).ToArray();
	}
}
