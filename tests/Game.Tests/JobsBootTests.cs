/*
 * These tests run a whole Player, loaded afresh through NewProcess, against a GameServer started
 * in-process with port 0 and reached through its Port. Every test owns its server, data folder and
 * load context, because xUnit makes a new instance for each test and Dispose stops the server. The
 * game is driven only through text commands sent to Player.Run, and checks read what was printed,
 * the "screen" dumps, or server.state directly. boot must come first, since run stays null until
 * then. A test may shape server.state before boot to choose what the player loads, or change it
 * under its lock while the player is running.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Text.RegularExpressions;
using proto.model;
using Xunit;

/// <summary>
/// The jobs of starting the game: boot, authorization, loading, the intro movie and the tutorial, the server's events,
/// errors, exit, level-ups, notifications and reports, played through the Player against an in-process server.
/// </summary>
public class JobsBootTests : IDisposable
{
	readonly GameServer.Server server = GameServer.Server.Start(0);
	/// <summary>
	/// Each boot points Application.persistentDataPath here, so nothing the game saves in one test
	/// is read by another.
	/// </summary>
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "boot-" + Guid.NewGuid());
	/// <summary>
	/// Kept so a test can reach static engine and game types inside the same load context the
	/// Player runs in.
	/// </summary>
	NewProcess process;
	Func<string, string> run;

	public void Dispose()
	{
		server.Dispose();
	}

	/// <summary>Starts the Player and waits for the built world; returns what was printed.</summary>
	string boot()
	{
		process = new NewProcess();
		// This must happen before Player.Start, and on the UnityEngine of the new context: setting
		// the test's own copy would leave the Player's static untouched.
		process.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Application").GetField("persistentDataPath").SetValue(null, dataPath);
		Type playerType = process.LoadFromAssemblyName(new AssemblyName("Player")).GetType("GamePlayer.Player");
		object player = playerType.GetMethod("Start").Invoke(null, new object[] { "127.0.0.1:" + server.Port });
		run = command => (string)playerType.GetMethod("Run").Invoke(player, new object[] { command });
		// Returns once the coin counter is up and the loading screen is gone, or after 15 game
		// seconds; a timeout is not a failure here, so the asserts that follow must catch it.
		return waitFor("Coins/Amount", "Loading Screen");
	}

	/// <summary>Plays a second at a time until the screen shows the text (and not the other); returns what was printed.</summary>
	string waitFor(string shown, string gone = null, int seconds = 15)
	{
		// Every screen dump is kept, so callers can assert on text that showed up only while
		// waiting.
		var output = new StringBuilder();
		for (int i = 0; i < seconds; i++) {
			output.Append(run("wait 1"));
			string screen = run("screen");
			output.Append(screen);
			// Stops at the first screen that has the shown text and lacks the gone text; with
			// seconds 15 it issues at most 15 "wait 1" commands and returns whatever it gathered.
			if (screen.Contains(shown) && (gone == null || !screen.Contains(gone)))
				break;
		}
		return output.ToString();
	}

	string play(params string[] commands)
	{
		// The commands run one after another, in order, and their outputs are joined in that same
		// order.
		return string.Concat(commands.Select(c => run(c)));
	}

	static string[] sids(string output)
	{
		// Collects the session ids of the printed game requests, duplicates dropped and first-seen
		// order kept: "/game?sid=ab /game?sid=cd /game?sid=ab" gives [ab, cd], so Last is the
		// newest session.
		return Regex.Matches(output, @"/game\?sid=(\w+)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray();
	}

	/// <summary>Cheat reset (the R key) makes the player a new user; the loading screen then waits for a tap.</summary>
	string becomeNewUser()
	{
		boot();
		// The R key is the cheat reset; afterwards the loading screen reaches 100% and stays up
		// until it is tapped, so the wait looks for the percentage and not for the coins.
		run("key R");
		return waitFor("Persentage: 100%");
	}

	[Fact]
	public void LogoutAuthorizesAgainAndLoadsTheWorldInANewSession()
	{
		string first = boot();
		string after = run("click SettingsController.onLogoutClick") + waitFor("Coins/Amount", "Loading Screen");

		Assert.Contains("AuthorizationRequest", after);
		Assert.Contains("GameDataRequest", after);
		// Last throws if either output printed no session id, so this also asserts that requests
		// were made.
		Assert.NotEqual(sids(first).Last(), sids(after).Last());
	}

	[Fact]
	public void ResumingTheAppWithADialogOpenReloadsTheGameDataFromTheServer()
	{
		boot();
		// The pinch zooms in far enough that the trader building can be tapped, which opens the
		// orders dialog.
		Assert.Contains("OrdersUIController", play("pinch 640,360 1.5", "wait 2", "tap bl_trader", "wait 1", "screen"));
		// The player is already connected, so the state is changed under its lock.
		lock (server.state)
			server.state.user.coin = 777;
		// Seeing 777 coins proves the data was fetched again on resume and not kept from before
		// the pause.
		string output = play("pause", "resume") + waitFor("Coins/Amount: 777", "Loading Screen");

		Assert.Contains("GameDataRequest", output);
		string screen = run("screen");
		Assert.Contains("Coins/Amount: 777", screen);
		Assert.DoesNotContain("Loading Screen", screen);
		Assert.DoesNotContain("OrdersUIController", screen);
		// After the reload the open dialog is gone, but the trader is still on the map with its
		// orders icon.
		Assert.Contains("bl_trader at 7,0 on location 0 icon Orders", screen);
	}

	[Fact]
	public void NewUserWatchesTheIntroMovieWhichIsNotShownAgainOnceFinished()
	{
		becomeNewUser();
		Assert.Equal("t_new_user", server.state.user.stage);
		string output = play("tap Loading Screen", "wait 2", "screen");
		Assert.True(output.Contains("Intro Movie"), output);
		// The movie's buttons are pressed in this order with waits between them, so each one can
		// appear before it is clicked.
		play("wait 2", "click IntroMovieController.onFlyButtonClick", "wait 6", "click IntroMovieController.onBackSoonButtonClick", "wait 6",
			"click IntroMovieController.onToDiscoveriesButtonClick", "wait 6", "click IntroMovieController.onNothingDoingButtonClick");
		waitFor("Coins/Amount", "Intro Movie", 20);
		string screen = run("screen");
		Assert.DoesNotContain("Intro Movie", screen);
		Assert.DoesNotContain("Loading Screen", screen);

		// A second reload checks that a finished movie is not played again for this user.
		play("pause", "resume");
		waitFor("Persentage: 100%");
		play("tap Loading Screen", "wait 2");
		screen = run("screen");
		Assert.DoesNotContain("Intro Movie", screen);
		Assert.DoesNotContain("Loading Screen", screen);
	}

	[Fact]
	public void TutorialFirstStagesRunFromTheFallToThePlantedRose()
	{
		becomeNewUser();
		// The intro is skipped here; only the tutorial stages are under test.
		play("tap Loading Screen", "wait 1", "click IntroMovieController.onSkipButtonClick", "wait 3");
		string output = play("drag 600,300 to 700,300", "wait 3", "screen");
		Assert.True(output.Contains("buble_help"), output);
		Assert.Equal("a_zoom_done", server.state.user.stage);

		output = play("tap ra_rose", "wait 2", "screen");
		Assert.Contains("StoryLabel: rose_plant_me", output);
		// The tapped rose shows its story but is neither placed on the server's map nor put into
		// the warehouse.
		Assert.DoesNotContain(server.state.map.objects, o => o.obj_kind == "ra_rose");
		Assert.Empty(server.state.user.warehouse);
		play("click StoryUIController.storyRead", "wait 3", "tap bl_rose", "wait 2");
		Assert.Equal("a_rose_ruins_tap", server.state.user.stage);

		output = play("click TutorialRosePlantingUIController.dragged", "drag 640,650 to bl_rose", "wait 2", "screen");
		Assert.Contains("buble_look_wand", output);
		Assert.Equal("a_rose_planted", server.state.user.stage);
		// Single throws unless the server map holds exactly one bl_rose.
		var rose = (PBuilding)server.state.map.objects.Single(o => o.obj_kind == "bl_rose").obj_spec.value;
		Assert.NotEqual(0u, rose.b_state.variance);

		// Reloading in the middle of the tutorial must land on the same speech balloon without any
		// NullReferenceException printed on the way.
		output = play("pause", "resume") + waitFor("Persentage: 100%") + play("tap Loading Screen") + waitFor("buble_look_wand");
		Assert.DoesNotContain("NullReferenceException", output);
		Assert.Contains("bl_rose/Icon/TutorialSpeechBalloonUIController/Label: buble_look_wand", run("screen"));
	}

	[Fact]
	public void TheTutorialHandPointsAtTheRoseAndThenAtTheHintOfHerQuest()
	{
		// Set before boot, so no lock is needed and the player loads straight into that tutorial
		// step.
		server.state.user.stage = "b_rose_qo_tap";
		boot();
		// Clicking get_component prints the object the hand points at, after "-> ".
		string atRose = play("wait 1", "click TutorialHandUIController.get_component");
		string atHint = play("click QuestOwnerIconUIController.onClick q_rose_wheat", "wait 1", "click TutorialHandUIController.get_component");

		Assert.Contains("-> QuestOwnerIconUIController(Clone)", atRose);
		Assert.Contains("-> Hint Button", atHint);
	}

	[Fact]
	public void AnActionTheServerRefusesShowsTheErrorAndDismissingItReloads()
	{
		boot();
		lock (server.state)
			server.state.user.gifts.Clear();
		// The server holds no gifts, so it refuses gift 900 and its message reaches the error
		// dialog.
		string output = play("click GiftsController.onAcceptGift 900", "click GiftsController.onAcceptGift 900", "wait 1", "screen");
		Assert.Contains("ErrorUIController", output);
		Assert.Contains("unknown gift 900", output);

		output = run("click ErrorUIController.hide") + waitFor("Coins/Amount", "Loading Screen") + play("wait 2");
		// Counted over the hide, the wait and two more seconds: dismissing the error must reload
		// exactly once.
		Assert.Single(Regex.Matches(output, "GameDataRequest"));
		Assert.DoesNotContain("ErrorUIController", run("screen"));
	}

	[Fact]
	public void APlayerAtTheTopLevelLoadsIntoTheWorld()
	{
		server.state.user.ubase.level = 6;
		server.state.user.ubase.exp = 1000;
		string screen = boot();
		// Only the last screen dump is checked, the text after the last "scenes:"; LastIndexOf
		// gives -1 and Substring throws if there is none.
		Assert.DoesNotContain("Loading Screen", screen.Substring(screen.LastIndexOf("scenes:")));
		Assert.Contains("ExperienceProgressUIController/ExperienceLabel: 1000/1000", screen);
	}

	[Fact]
	public void AnOutdatedClientIsToldOnTheLoadingScreenAndSentToTheStore()
	{
		// With a minimum client version of 1 this client counts as outdated, so loading stops
		// before any game data is asked for.
		server.state.minClientVersion = 1;
		boot();
		string screen = run("screen");
		Assert.Contains("available_update", screen);
		Assert.DoesNotContain("GameDataRequest", screen);

		run("tap Loading Screen");
		Type application = process.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Application");
		// openedURL is read from the context the Player runs in, where tapping the loading screen
		// stored the store link.
		Assert.StartsWith("market://details?id=", (string)application.GetProperty("openedURL").GetValue(null));
	}

	[Fact]
	public void EscapeAsksToExitAndNoKeepsPlaying()
	{
		boot();
		Assert.Contains("ExitUIController", play("key Escape", "screen"));
		run("click ExitUIController.no");
		string screen = run("screen");
		Assert.DoesNotContain("ExitUIController", screen);
		Assert.Contains("Coins/Amount", screen);
	}

	[Fact]
	public void AnErrorLoggedInTheGameIsReportedToTheReportsUrl()
	{
		boot();
		// Game is loaded from the Player's context, so this is the Logger the running game reports
		// through.
		Type logger = process.LoadFromAssemblyName(new AssemblyName("Game")).GetType("Controllers.Logger");
		logger.GetMethod("LogException").Invoke(null, new object[] { new InvalidOperationException("broken on purpose") });
		// One game second gives the report time to reach the server before the check.
		run("wait 1");
		lock (server.state)
			Assert.Contains(server.state.crashReports, r => r.Contains("\"error\":\"InvalidOperationException: broken on purpose\"") && r.Contains("\"uid\":\"u_prince\""));
	}

	[Fact]
	public void LoadingTheGameSchedulesTheDailyReminders()
	{
		string output = boot();
		// Takes the hour from each scheduled reminder: "Local notification 3 scheduled at X
		// 20:15:00: Your planet / " gives 20. Exactly four must be found, all between 19 and 22.
		var hours = Regex.Matches(output, @"Local notification \d+ scheduled at \S+ (\d+):\d\d:\d\d: Your planet / ").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToList();
		Assert.Equal(4, hours.Count);
		Assert.All(hours, h => Assert.InRange(h, 19, 22));
	}

	[Fact]
	public void AQuestRewardBringsTheServersEventsLevelUpsAndTheNextQuest()
	{
		// Leaves a single quest whose first target is already done, and sets the experience so
		// that collecting its reward raises both the player's level and the quest owner's level.
		lock (server.state) {
			server.state.user.quests.RemoveAll(q => q.qname != "q_rose_wheat");
			server.state.user.quests[0].qtargets[0] = PQuestTarget.Create(PQuestTarget.QTDONE, null);
			server.state.user.ubase.exp = 149;
			server.state.user.quest_owners.Find(o => o.kind == "qo_rose").exp = 15;
		}
		boot();
		play("pinch 640,360 1.5", "wait 2", "click QuestOwnerIconUIController.onClick q_rose_wheat", "wait 1");
		string output = play("click QuestRewardUIController.collectReward", "wait 2", "screen");

		Assert.Contains("PUserEvent.FINISH_QUEST", output);
		Assert.Contains("PUserEvent.START_QUEST", output);
		Assert.Contains("PUserEvent.STORY", output);
		Assert.Contains("LevelupUIController", output);
		Assert.Contains("LevelupUIController/LevelLabel: 3", output);
		Assert.Equal(3, server.state.user.ubase.level);

		// The owner's level-up dialog only shows once the player's level-up dialog has been
		// hidden.
		output = play("click LevelupUIController.hide", "wait 1", "screen");
		Assert.Contains("QuestOwnerLevelupUIController/LevelLabel: 2", output);
	}
}
