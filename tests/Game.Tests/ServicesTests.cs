using System;
using System.Threading;
using Controllers;
using IoC;
using ru.cyrifen.unity.notifications;
using UnityEngine;
using Xunit;

public class ServicesTests : IDisposable
{
	public ServicesTests()
	{
		Engine.Reset();
	}

	public void Dispose()
	{
		SocialAccount.uid = null;
		Facebook.Unity.FB.LogOut();
		Engine.Reset();
	}

	static ISocialNetworksManager startSocialNetworks()
	{
		new GameObject("Main Thread Action Runner").AddComponent<MainThreadActionRunner>();
		new GameObject("Social Networks").AddComponent<SocialNetworksManager>();
		Engine.Frame(0.02f);
		return IoCContainer.Resolve<ISocialNetworksManager>();
	}

	static void runFrames(Func<bool> until)
	{
		for (int i = 0; i < 100 && !until(); i++) {
			Thread.Sleep(10);
			Engine.Frame(0.02f);
		}
	}

	[Fact]
	public void grantedFacebookLoginHandsAuthorizationTheSocialUidAndToken()
	{
		SocialAccount.uid = "42";
		ISocialNetworksManager manager = startSocialNetworks();
		SocialNetwork loggedIn = null;
		bool awaken = true;
		manager.OnLoginSuccess += (network, isNetworkAwaken) => { loggedIn = network; awaken = isNetworkAwaken; };

		manager.login("fb");
		Assert.Null(manager.activeSocialNetworkService.prefixedUid);
		runFrames(() => loggedIn != null);

		Assert.Equal("fb", loggedIn.id);
		Assert.False(awaken);
		Assert.Same(loggedIn, manager.activeSocialNetwork);
		Assert.Equal("fb_42", manager.activeSocialNetworkService.prefixedUid);
		Assert.Equal("token-42", manager.activeSocialNetworkService.token);

		manager.login("fb");
		Assert.True(awaken);
	}

	[Fact]
	public void refusedLoginKeepsThePlayerOnTheDeviceAccount()
	{
		ISocialNetworksManager manager = startSocialNetworks();
		bool loggedIn = false;
		manager.OnLoginSuccess += (network, isNetworkAwaken) => loggedIn = true;

		manager.login();
		runFrames(() => loggedIn);

		Assert.False(loggedIn);
		Assert.Null(manager.activeSocialNetwork);
		Assert.IsType<MockSocialService>(manager.activeSocialNetworkService);
		Assert.Null(manager.activeSocialNetworkService.prefixedUid);
		Assert.False(manager.availableSocialNetworks[0].isConnected);
	}

	static LocalNotificationsController startLocalNotifications()
	{
		GameObject services = new GameObject("Services");
		services.SetActive(false);
		LocalizationController localization = services.AddComponent<LocalizationController>();
		localization.DefaultLanguage = "English";
		localization.Localizations = new[] {
			new Localization { Language = "English", ShortName = "en", Json = new TextAsset("{\"notif_title\":\"The Little Prince\"}") }
		};
		LocalNotificationsController notifications = services.AddComponent<LocalNotificationsController>();
		notifications.TitleKey = "notif_title";
		notifications.MessageLocalizationKeys = new string[0];
		services.SetActive(true);
		CyrifenLocalNotifications.CancelAllLocalNotifications();
		CyrifenLocalNotifications.cancelled.Clear();
		return notifications;
	}

	[Fact]
	public void productionNotificationIsCancelledWhenItsObjectIsCollected()
	{
		LocalNotificationsController notifications = startLocalNotifications();

		notifications.ScheduleLocalNotificationForUserAction("17", "The house is built", 600);
		Assert.Single(CyrifenLocalNotifications.scheduled);
		Assert.Equal("The Little Prince", CyrifenLocalNotifications.scheduled[0].title);

		notifications.TryCancelScheduledNotificationOnUserActionByObjId("17");
		Assert.Empty(CyrifenLocalNotifications.scheduled);
		Assert.Equal("The house is built", Assert.Single(CyrifenLocalNotifications.cancelled).message);
	}

	[Fact]
	public void aLaterProductionReplacesTheReminderAndTheEarlierObjectCannotCancelIt()
	{
		LocalNotificationsController notifications = startLocalNotifications();

		notifications.ScheduleLocalNotificationForUserAction("17", "The house is built", 600);
		notifications.ScheduleLocalNotificationForUserAction("18", "The wheat is ripe", 300);
		notifications.TryCancelScheduledNotificationOnUserActionByObjId("17");

		Assert.Equal("The wheat is ripe", Assert.Single(CyrifenLocalNotifications.scheduled).message);
		Assert.Equal("The house is built", Assert.Single(CyrifenLocalNotifications.cancelled).message);
	}
}
