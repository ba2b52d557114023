/*
 * Runs the client's service components on a reset engine and records what they send, with no
 * server reached. SentPackets implements the request factory, queue and request, keeping each
 * payload so tests can decode it by index after checking its header. Each test gets its own data
 * folder and engine state, cleared again in Dispose. Engine.Frame advances the components between
 * steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Controllers;
using IoC;
using proto.model;
using ru.cyrifen.unity.notifications;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServicesTests : IDisposable
{
	/// <summary>
	/// Every created request is this object; send records the bytes and finishes at once through an
	/// empty enumerator.
	/// </summary>
	class SentPackets : IRequestFactory, IRequestQueue, IRequest
	{
		public readonly List<byte[]> sent = new List<byte[]>();

		public byte[] response { get { return null; } }
		public string error { get { return null; } }

		public IRequest createRequest(IRequestUrlFactory urlFactory)
		{
			return this;
		}

		public IEnumerator send(byte[] data)
		{
			sent.Add(data);
			return Enumerable.Empty<object>().GetEnumerator();
		}

		public void enqueue(IEnumerator request, Action onDone)
		{
		}

		/// <summary>
		/// Reads the header as a 16-bit family and an 8-bit subfamily, asserts both, and leaves the
		/// reader at the packet body.
		/// </summary>
		public proto.BinaryReader read(int index, uint family, uint subfamily)
		{
			var reader = new proto.BinaryReader(new MemoryStream(sent[index]));
			Assert.Equal(family, (uint)reader.ReadUInt16());
			Assert.Equal(subfamily, (uint)reader.ReadByte());
			return reader;
		}
	}

	readonly string dataPath = Path.Combine(Path.GetTempPath(), "services-tests-" + Guid.NewGuid().ToString("N"));
	readonly SentPackets packets = new SentPackets();

	/// <summary>
	/// Resets the engine and gives persistent data a fresh folder, then registers packets, so
	/// controllers that resolve a request factory or queue get it.
	/// </summary>
	public ServicesTests()
	{
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		IoCContainer.RegisterInstance<IRequestFactory>(packets);
		IoCContainer.RegisterInstance<IRequestQueue>(packets);
	}

	public void Dispose()
	{
		// Clears the static social uid and the Facebook login, so the next test starts logged out.
		SocialAccount.uid = null;
		Facebook.Unity.FB.LogOut();
		Engine.Reset();
		if (Directory.Exists(dataPath))
			Directory.Delete(dataPath, true);
	}

	static void runFrames(Func<bool> until)
	{
		// Up to 100 frames of 0.02 with 10 ms sleeps, stopping early once until holds; a predicate
		// that never holds just runs out the frames.
		for (int i = 0; i < 100 && !until(); i++) {
			Thread.Sleep(10);
			Engine.Frame(0.02f);
		}
	}

	static GameObject servicesObject(Action<GameObject> configure)
	{
		GameObject services = new GameObject("Services");
		// The object stays inactive while the localization and the configured components are
		// added, so they start up only on activation, after configure.
		services.SetActive(false);
		LocalizationController localization = services.AddComponent<LocalizationController>();
		localization.DefaultLanguage = "English";
		localization.Localizations = new[] {
			new Localization { Language = "English", ShortName = "en", Json = new TextAsset("{\"notif_title\":\"Your planet\"}") }
		};
		configure(services);
		services.SetActive(true);
		return services;
	}

	AuthorizationController startAuthorization()
	{
		GameObject services = servicesObject(o => {
			o.AddComponent<MainThreadActionRunner>();
			o.AddComponent<SocialNetworksManager>();
			o.AddComponent<SettingsManager>();
			o.AddComponent<ErrorHandlingService>();
			o.AddComponent<AuthorizationController>();
		});
		// One frame runs before SettingsController is added.
		Engine.Frame(0.02f);
		services.AddComponent<SettingsController>();
		return IoCContainer.Resolve<AuthorizationController>();
	}

	[Fact]
	public void grantedFacebookLoginMergesAndThenAuthorizesWithTheSocialUid()
	{
		// A uid of 42 lets the fb login be granted. The test expects a merge packet (32, 5) with
		// fb_42 and token-42, then the same pair in the authorization packet (32, 1).
		SocialAccount.uid = "42";
		AuthorizationController authorization = startAuthorization();
		ISocialNetworksManager socialNetworks = IoCContainer.Resolve<ISocialNetworksManager>();

		socialNetworks.login("fb");
		runFrames(() => packets.sent.Count > 0);

		PMergeAccount merge = PMergeAccount.Read(packets.read(0, 32, 5));
		Assert.Equal("fb_42", merge.social_0);
		Assert.Equal("token-42", merge.social_1);
		Assert.Equal("fb", IoCContainer.Resolve<ISettingsManager>().getSettings().activeSocialNetwork);

		authorization.authorize();
		PMobileAuth auth = PMobileAuth.Read(packets.read(1, 32, 1));
		Assert.Equal("fb_42", auth.social.field_0);
		Assert.Equal("token-42", auth.social.field_1);
	}

	[Fact]
	public void refusedLoginLeavesTheAuthorizationOnTheDevice()
	{
		// With no uid the login is refused. No packet is sent and no active network is saved, and
		// authorization falls back to the device id with MockSocialService active.
		AuthorizationController authorization = startAuthorization();
		ISocialNetworksManager socialNetworks = IoCContainer.Resolve<ISocialNetworksManager>();

		socialNetworks.login("fb");
		runFrames(() => packets.sent.Count > 0);
		Assert.Empty(packets.sent);
		Assert.Null(IoCContainer.Resolve<ISettingsManager>().getSettings().activeSocialNetwork);

		authorization.authorize();
		PMobileAuth auth = PMobileAuth.Read(packets.read(0, 32, 1));
		Assert.Null(auth.social);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, auth.device_id);
		Assert.IsType<MockSocialService>(socialNetworks.activeSocialNetworkService);
	}

	[Fact]
	public void purchaseDeclinedByTheStoreSendsNoPayment()
	{
		List<string> logs = new List<string>();
		// Log messages are collected, so the reason the store gives for the failure can be
		// checked.
		Application.logMessageReceived += (condition, stackTrace, type) => logs.Add(condition);
		PurchaserController purchaser = new GameObject("Purchaser").AddComponent<PurchaserController>();
		Engine.Frame(0.02f);
		purchaser.SetReady(true);
		Assert.True(purchaser.IsInitialized());

		purchaser.Buy_Gold_Pack_1();
		runFrames(() => packets.sent.Count > 0);

		Assert.Contains(logs, log => log.Contains("OnPurchaseFailed") && log.Contains("PaymentDeclined"));
		Assert.Empty(packets.sent);
		// No transaction is expected to be pending for any id.
		Assert.Null(purchaser.CommitTransaction("any"));
	}

	static LocalNotificationsController startLocalNotifications()
	{
		LocalNotificationsController notifications = null;
		servicesObject(o => {
			notifications = o.AddComponent<LocalNotificationsController>();
			notifications.TitleKey = "notif_title";
			notifications.MessageLocalizationKeys = new string[0];
		});
		// Cancelling adds to the cancelled list, so the list is cleared afterwards and each test's
		// records start empty.
		CyrifenLocalNotifications.CancelAllLocalNotifications();
		CyrifenLocalNotifications.cancelled.Clear();
		return notifications;
	}

	[Fact]
	public void productionNotificationIsCancelledWhenItsObjectIsCollected()
	{
		LocalNotificationsController notifications = startLocalNotifications();

		// Scheduled under object 17, with the title taken from the notif_title localization.
		notifications.ScheduleLocalNotificationForUserAction("17", "The house is built", 600);
		Assert.Single(CyrifenLocalNotifications.scheduled);
		Assert.Equal("Your planet", CyrifenLocalNotifications.scheduled[0].title);

		notifications.TryCancelScheduledNotificationOnUserActionByObjId("17");
		Assert.Empty(CyrifenLocalNotifications.scheduled);
		Assert.Equal("The house is built", Assert.Single(CyrifenLocalNotifications.cancelled).message);
	}

	[Fact]
	public void theDailyRemindersFallOnFourDaysInARow()
	{
		LocalNotificationsController notifications = startLocalNotifications();
		// One message key is set before Init, which is expected to schedule reminders on four days
		// in a row.
		notifications.MessageLocalizationKeys = new[] { "notif_title" };

		notifications.Init();

		List<DateTime> days = CyrifenLocalNotifications.scheduled.ConvertAll(n => n.fireDate.Date);
		Assert.Equal(Enumerable.Range(0, 4).Select(i => days[0].AddDays(i)), days);
	}

	[Fact]
	public void aLaterProductionReplacesTheReminderAndTheEarlierObjectCannotCancelIt()
	{
		LocalNotificationsController notifications = startLocalNotifications();

		notifications.ScheduleLocalNotificationForUserAction("17", "The house is built", 600);
		// Scheduling for object 18 replaces the reminder for 17 and moves the house message to
		// cancelled, so cancelling by 17 afterwards leaves the wheat reminder in place.
		notifications.ScheduleLocalNotificationForUserAction("18", "The wheat is ripe", 300);
		notifications.TryCancelScheduledNotificationOnUserActionByObjId("17");

		Assert.Equal("The wheat is ripe", Assert.Single(CyrifenLocalNotifications.scheduled).message);
		Assert.Equal("The house is built", Assert.Single(CyrifenLocalNotifications.cancelled).message);
	}
}
