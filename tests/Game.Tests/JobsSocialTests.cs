/*
 * Drives the whole game, running in-process against an in-process server, through its text command
 * interface to check friends, gifts, social sign-in, purchases, cheats and saves. Each test builds
 * one Session, which seeds the server state, sets static engine and game fields in a fresh load
 * context, starts the player and waits until the home screen is up. The test then issues command
 * strings and asserts two things: the returned text, which joins each command's output, and the
 * server's state objects, read directly. The test class's Dispose tears the session down after
 * every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

public class JobsSocialTests : IDisposable
{
	/// <summary>
	/// A started player against an in-process server, the game loaded afresh in its own load context; the person
	/// signed in to the phone's social apps and the server's data are set before the game starts.
	/// </summary>
	class Session : IDisposable
	{
		/// <summary>
		/// Port 0 is passed to Start, and the tests read the port actually used from server.Port
		/// when pointing the player at it.
		/// </summary>
		public readonly GameServer.Server server = GameServer.Server.Start(0);
		/// <summary>
		/// A unique temporary folder per session, so saves from parallel or earlier tests never
		/// collide; Dispose deletes it.
		/// </summary>
		public readonly string dataPath = Path.Combine(Path.GetTempPath(), "jobs-social-" + Guid.NewGuid().ToString("N"));
		readonly Assembly engine;
		readonly object player;
		readonly MethodInfo run;

		public Session(string socialUid = null, Action<GameServer.GameState> seed = null, string platform = "LinuxPlayer")
		{
			// Seeding runs before the player is started, so the altered state is already on the
			// server when the game first talks to it.
			if (seed != null)
				seed(server.state);
			// The player, game and engine assemblies all come from this one context, so the
			// statics set below are the ones the started game reads.
			var context = new NewProcess();
			Type playerType = context.LoadFromAssemblyName(new AssemblyName("Player")).GetType("GamePlayer.Player");
			Assembly game = context.LoadFromAssemblyName(new AssemblyName("Game"));
			engine = context.LoadFromAssemblyName(new AssemblyName("UnityEngine"));
			engine.GetType("UnityEngine.Application").GetField("persistentDataPath").SetValue(null, dataPath);
			SetStatic("UnityEngine.Application", "platform", Enum.Parse(engine.GetType("UnityEngine.RuntimePlatform"), platform));
			game.GetType("SocialAccount").GetField("uid").SetValue(null, socialUid);
			player = playerType.GetMethod("Start").Invoke(null, new object[] { "127.0.0.1:" + server.Port });
			run = playerType.GetMethod("Run");
			string screen = "";
			// Waits up to 40 rounds of half a second, about 20 seconds of game time, until the
			// screen shows the coin counter with no loading screen left. The initial empty string
			// makes at least one round run.
			for (int i = 0; i < 40 && !(screen.Contains("Coins/Amount") && !screen.Contains("Loading Screen")); i++)
				screen = Run("wait 0.5", "screen");
		}

		public string Run(params string[] commands)
		{
			// Each command goes to the player's Run in order, and the outputs are joined, so a
			// "wait" step's log lines (request names, for example) land in the returned text.
			return string.Concat(commands.Select(c => (string)run.Invoke(player, new object[] { c })));
		}

		public string SignIn()
		{
			// The second tap on the same Social Button signs out again, which the sign-in test
			// relies on.
			return Run("click SettingsController.onSettingsButtonClick", "wait 0.2", "tap Social Button(Clone)", "wait 3");
		}

		public string OpenSendTab()
		{
			return Run("click GiftsController.onGiftsButtonClick", "wait 0.2", "click GiftsController.onSendTabClick", "wait 0.2", "screen");
		}

		public void SetStatic(string type, string field, object value)
		{
			engine.GetType(type).GetField(field).SetValue(null, value);
		}

		public void Dispose()
		{
			// The player is told to quit before the server stops, then the temporary data folder
			// is removed if the game created it.
			Run("quit");
			server.Dispose();
			if (Directory.Exists(dataPath))
				Directory.Delete(dataPath, true);
		}
	}

	/// <summary>
	/// This stays null until a test creates its own session, so Dispose checks it.
	/// </summary>
	Session session;

	public void Dispose()
	{
		if (session != null)
			session.Dispose();
	}

	string visitTheFox()
	{
		// Opens the friends list and visits the first friend row; the tests expect that friend to
		// be the one named Fox.
		return session.Run("click FriendsController.onFriendsButtonClick", "wait 0.5", "click FriendsListFriendController.onFriendViewClick", "wait 1.5", "screen");
	}

	string chopTheFoxsBaobab()
	{
		// Zooms into planet view, opens the tree, then drags the prince's house onto it to trigger
		// the chop.
		return session.Run("pinch 640,360 1.5", "wait 2", "tap ga_baobab", "wait 2", "click FriendChopUI.dragged", "drag bl_prince_house to ga_baobab", "wait 2", "screen");
	}

	static int capacityUsed(string screen)
	{
		// Takes the number before the slash, so "CapacityLabel: 12/30" yields 12. A screen without
		// the label makes the match empty and int.Parse throws.
		return int.Parse(System.Text.RegularExpressions.Regex.Match(screen, @"CapacityLabel: (\d+)/").Groups[1].Value);
	}

	[Fact]
	public void VisitingAFriendShowsTheirPlanetAndTheHomeButtonBringsTheOwnBack()
	{
		session = new Session();

		string friend = visitTheFox();
		Assert.Contains("Friend/Info/nameText: Fox", friend);
		// With no entry for this friend in friend_actions_today, the counter shows all five
		// actions.
		Assert.Contains("Friend/Actions/actionCounterText: 5", friend);
		Assert.DoesNotContain("Coins/Amount", friend);
		Assert.Contains("world objects: 4", friend);
		Assert.Contains("ga_baobab at 6,6 on location 0", friend);

		string home = session.Run("click FriendsController.onHomeButtonClick", "wait 2", "screen");
		Assert.Contains("Coins/Amount: " + session.server.state.user.coin, home);
		Assert.Contains("bl_storage at 0,0 on location 0", home);
		Assert.DoesNotContain("Friend/Info", home);
	}

	[Fact]
	public void ChoppingAFriendsTreeSpendsOneActionAndEarnsStardustAndItsReward()
	{
		session = new Session();
		int stored = capacityUsed(visitTheFox());

		string screen = chopTheFoxsBaobab();

		Assert.Contains("Friend/Actions/actionCounterText: 4", screen);
		Assert.Contains("Friend Row(Clone)/actionsCounterText: 4", screen);
		// The tuple's second field counts actions already spent on u_fox today; one chop makes it
		// 1.
		Assert.Equal(1u, session.server.state.user.friend_actions_today.Single(a => a.field_0 == "u_fox").field_1);
		// Stardust stays at 5 when no action happens (see the next test), so one chop raises it to
		// 6.
		Assert.Equal(6, session.server.state.user.stardust);
		Assert.Equal(stored + 1, capacityUsed(screen));
	}

	[Fact]
	public void AFriendWithoutActionsLeftCannotBeHelpedUntilTheCheatGivesThemBack()
	{
		// Recording five spent actions for u_fox leaves none, so the visit shows a counter of 0.
		session = new Session(seed: state => state.user.friend_actions_today.Add(proto.tuples.str_ub.Create("u_fox", 5)));
		Assert.Contains("Friend/Actions/actionCounterText: 0", visitTheFox());

		string screen = chopTheFoxsBaobab();

		// Without actions left, no friend-action request appears in the log and stardust stays
		// unchanged.
		Assert.DoesNotContain("FriendActionRequest", screen);
		Assert.Equal(5, session.server.state.user.stardust);

		// The cheat clears the whole list of spent actions, which brings the counter back to 5.
		screen = session.Run("click CheatController.resetFriendActions", "wait 1", "screen");
		Assert.Empty(session.server.state.user.friend_actions_today);
		Assert.Contains("Friend/Actions/actionCounterText: 5", screen);
	}

	[Fact]
	public void AGiftIsSentToASocialFriendTheServerKnows()
	{
		session = new Session("42");
		session.SignIn();

		string send = session.OpenSendTab();
		// "0/5" is sends used over the daily limit. Seeding gifts_today_sent_1 to 5 in the next
		// test puts the player at that limit.
		Assert.Contains("Gifts sent: 0/5", send);
		Assert.Contains("Recipient(Clone)/nameText: Sokolov Ivan", send);

		string sent = session.Run("tap Recipient(Clone)", "wait 0.5", "screen");
		Assert.Contains("Gifts sent: 1/5", sent);
		// The recipient row disappears once it has been sent a gift.
		Assert.DoesNotContain("Recipient(Clone)/nameText", sent);
		// gifts_today_sent_0 holds the ids sent to today, and gifts_today_sent_1 their count.
		Assert.Equal(new[] { "u_rose" }, session.server.state.user.gifts_today_sent_0);
		Assert.Equal(1u, session.server.state.user.gifts_today_sent_1);
	}

	[Fact]
	public void AtTheSendLimitMoreSendsAreBoughtForGoldAndTheGiftGoes()
	{
		session = new Session("42", state => state.user.gifts_today_sent_1 = 5);
		session.SignIn();
		session.OpenSendTab();

		// At the limit, tapping a recipient opens the buy view instead of sending, and nothing is
		// recorded on the server.
		Assert.Contains("Gifts Buy/amountText: x5", session.Run("tap Recipient(Clone)", "wait 0.2", "screen"));
		Assert.Empty(session.server.state.user.gifts_today_sent_0);

		string bought = session.Run("click GiftsBuyView.onBuyButtonClick", "wait 0.5", "screen");
		// The expected screen value is one less than the gold the server holds after the purchase.
		Assert.Contains("Gold/Amount: " + (session.server.state.user.gold - 1), bought);
		Assert.Contains("Gifts sent: 1/5", bought);
		Assert.DoesNotContain("Gifts Buy", bought);
		Assert.Equal(new[] { "u_rose" }, session.server.state.user.gifts_today_sent_0);
	}

	[Fact]
	public void AGiftTheCheatSendsArrivesInTheMailboxAndIsAcceptedForItsCoins()
	{
		// Clearing the seeded gifts means the cheat's gift is the only one in the mailbox.
		session = new Session(seed: state => state.user.gifts.Clear());

		string mailbox = session.Run("click CheatController.addGift", "wait 1", "pinch 640,360 1.5", "wait 2", "tap bl_mailbox", "wait 2", "screen");
		Assert.Contains("Gift(Clone)/senderNameText: Fox", mailbox);
		string reopened = session.Run("click GiftsController.onCloseClick", "wait 0.5", "tap bl_mailbox", "wait 2", "screen");
		// Closing and reopening the mailbox must still show exactly one gift line, so reopening
		// does not add the gift twice.
		Assert.Single(reopened.Split('\n'), line => line.Contains("Gift(Clone)/senderNameText: Fox"));

		int coins = session.server.state.user.coin;
		string accepted = session.Run("tap Gift(Clone)/Opener", "wait 0.5", "screen");
		// Accepting pays ten coins on both the screen and the server, and removes the gift from
		// the server's list.
		Assert.Contains("Coins/Amount: " + (coins + 10), accepted);
		Assert.Contains("Gift(Clone)/resourcesContainer/resourcePrototype(Clone)/amountText: x10", accepted);
		Assert.Empty(session.server.state.user.gifts);
		Assert.Equal(coins + 10, session.server.state.user.coin);

		// A second tap on the opener of an accepted gift must produce neither an exception in the
		// log nor the error panel.
		string again = session.Run("tap Gift(Clone)/Opener", "wait 0.5");
		Assert.DoesNotContain("Exception", again);
		Assert.DoesNotContain("ErrorUIController", session.Run("screen"));
	}

	[Fact]
	public void SigningInBringsTheSocialFriendsAndSigningOutTakesThemAway()
	{
		session = new Session("42");
		string friends = session.Run("click FriendsController.onFriendsButtonClick", "wait 0.5", "screen");
		// Before sign-in the header's second number is 1; after sign-in it is 2, showing that a
		// social friend joined the list.
		Assert.Contains("Friends List/Header/visitsCountText: 0/1", friends);

		session.SignIn();
		Assert.Contains("Friends List/Header/visitsCountText: 0/2", session.Run("screen"));
		Assert.Contains("levelText: 2", session.Run("screen"));

		string signedOut = session.Run("click SettingsController.onSettingsButtonClick", "wait 0.2", "tap Social Button(Clone)", "wait 3", "screen");
		Assert.Contains("Friends List/Header/visitsCountText: 0/1", signedOut);

		string links = session.Run("click SettingsController.onSettingsButtonClick", "click SettingsController.onRateUsButtonClick",
			"click SettingsController.onSettingsButtonClick", "click SettingsController.onReportTroublesButtonClick", "screen");
		Assert.Contains("OpenURL: market://details?id=", links);
		Assert.Contains("OpenURL: mailto:support@example.com?subject=Trouble%20report", links);
		// Takes the last "panels:" line of the output and checks that the settings panel is no
		// longer open after both link buttons.
		Assert.DoesNotContain("Settings", links.Substring(links.LastIndexOf("panels:")).Split('\n')[0]);
	}

	[Fact]
	public void AnotherAccountOfTheSocialIdIsOfferedAndTheChosenOneIsPlayed()
	{
		// Social id "7" is one that the server links to a different account, so signing in raises
		// the conflict dialog.
		session = new Session("7");

		string conflict = session.Run("click SettingsController.onSettingsButtonClick", "wait 0.2", "tap Social Button(Clone)", "wait 2", "screen");
		Assert.Contains("Account Conflict/View/Current/coinsView/amountText: " + session.server.state.user.coin, conflict);
		Assert.Contains("Account Conflict/View/Conflicting/coinsView/amountText: 900", conflict);
		Assert.Contains("Account Conflict/View/Conflicting/socialNetwork/labelText: sn_fb", conflict);

		// Choosing the conflicting account replaces the played one, whose coins, gold and level
		// then show.
		string chosen = session.Run("tap Conflicting", "wait 3", "screen");
		Assert.DoesNotContain("Account Conflict", chosen);
		Assert.Contains("Coins/Amount: 900", chosen);
		Assert.Contains("Gold/Amount: 40", chosen);
		Assert.Contains("LevelLabel: 3", chosen);
	}

	string openBuyGold()
	{
		// Reaches the gift buy view and presses buy. With the seeded zero gold and full send
		// limit, this opens the currency shop.
		session.SignIn();
		session.OpenSendTab();
		return session.Run("tap Recipient(Clone)", "wait 0.2", "click GiftsBuyView.onBuyButtonClick", "wait 0.2", "screen");
	}

	[Fact]
	public void APurchaseTheStoreDeclinesReachesNeitherTheServerNorTheWallet()
	{
		session = new Session("42", state => { state.user.gifts_today_sent_1 = 5; state.user.gold = 0; });
		// The first "panels:" line of the output must name the currency shop.
		Assert.Contains("BuyCurrencyUIController", openBuyGold().Split('\n').First(line => line.StartsWith("panels:")));

		Assert.Contains("BuyCurrencyUIController/Pack 1/Amount: 10", session.Run("screen"));
		string declined = session.Run("tap Pack 1", "wait 1", "screen");
		Assert.Contains("gold1 declined", declined);
		Assert.Contains("gold1', PurchaseFailureReason: PaymentDeclined", declined);
		// A declined store payment never sends a payment request to the server and leaves the
		// wallet at 0.
		Assert.DoesNotContain("MobilePaymentRequest", declined);
		Assert.Contains("Gold/Amount: 0", declined);
	}

	[Fact]
	public void APaidPurchaseTheServerFindsInvalidIsConfirmedToTheStoreAndCreditsNothing()
	{
		session = new Session("42", state => { state.user.gifts_today_sent_1 = 5; state.user.gold = 0; }, "Android");
		openBuyGold();
		// Set only after the shop is open, this engine static has the test store pay for the next
		// purchase.
		session.SetStatic("UnityEngine.Purchasing.StandardPurchasingModule", "payForTests", true);

		string paid = session.Run("tap Pack 1", "wait 1", "screen");
		Assert.Contains("MobilePaymentResponse.handlePacket, packet.variance:1", paid);
		Assert.Matches(@"ConfirmPendingPurchase, marketProductId:\S+\.gold1", paid);
		// The server rejects the paid receipt, yet the purchase is still confirmed to the store
		// and no gold is credited on either side.
		Assert.Contains("Payment error:1;Receipt;", paid);
		Assert.Contains("Gold/Amount: 0", paid);
		Assert.Equal(0, session.server.state.user.gold);
	}

	[Fact]
	public void HoldingRResetsTheUserToANewOne()
	{
		session = new Session();

		// The R key sends the cheat reset, after which the screen and the server both show a fresh
		// user at level 1.
		string reset = session.Run("key R", "wait 3", "screen");

		Assert.Contains("CheatResetRequest", reset);
		Assert.Contains("Coins/Amount: " + session.server.state.user.coin, reset);
		Assert.Contains("LevelLabel: 1", reset);
		Assert.Contains("ga_thorn_ruins at 3,3 on location 0", reset);
		Assert.Equal("t_new_user", session.server.state.user.stage);
	}

	[Fact]
	public void ASavedGameIsWrittenToAFileAndLoadedBackOntoTheServer()
	{
		session = new Session();

		string saved = session.Run("tap Saves", "wait 0.2", "click SavesUIController.save", "wait 0.5", "screen");
		// Exactly one save file must exist under the session's data folder, and its name is listed
		// in the saves panel.
		string file = Assert.Single(Directory.GetFiles(Path.Combine(session.dataPath, "saves")));
		Assert.Contains("Save(Clone)/Text: " + Path.GetFileName(file), saved);

		int coins = session.server.state.user.coin;
		// Overwriting the server's coins makes the load observable: loading must restore the saved
		// amount.
		session.server.state.user.coin = 1;
		string loaded = session.Run("click SaveUIController.load", "wait 2", "screen");
		Assert.Equal(coins, session.server.state.user.coin);
		Assert.Contains("Coins/Amount: " + coins, loaded);
		Assert.DoesNotContain("Save(Clone)", loaded);
	}
}
