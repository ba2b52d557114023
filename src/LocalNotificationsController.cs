/*
 * Schedules local notifications through a notifications plugin. Init cancels and clears everything
 * pending, marks the app as running, forgets the stored user-action notification and schedules the
 * reminder series with randomly chosen localized messages. A separate single notification tied to
 * an object id is kept in PlayerPrefs as JSON so that it can be replaced or cancelled later.
 * Pausing or resuming reports the running state to the plugin.
 */
using UnityEngine;
using Lazy;
using ExternalUtils.JSON;
using ru.cyrifen.unity.notifications;
using System;
using System.Collections.Generic;

public class LocalNotificationsController : Controllers.DependentBehaviour {

	private const string LAST_LOCAL_NOTIF_USER_ACT_PREFS_KEY = "last_local_notif_user_act";
	private const string NOTIF_ID_KEY = "notifid";
	private const string OBJ_ID_JEY = "objid";

	public int SecondsBeforeNotification;
	public string TitleKey;
	public string[] MessageLocalizationKeys;
	private LazyDependency<Controllers.LocalizationController> _localizationController = new LazyDependency<Controllers.LocalizationController>();
	
	public LocalNotificationsController() {
	}

	protected Controllers.LocalizationController localizationController {
		get {
			return _localizationController.Force;
		}
	}
	
	protected override void Awake() {
		base.Awake();
		
		IoC.IoCContainer.RegisterInstance(this);
		
		// Set after base.Awake, which would otherwise enable logging in debug builds.
		Loggable = false;
	}

	string getTitle() {
		return localizationController[TitleKey];
	}

	public void Init() {

		CyrifenLocalNotifications.CancelAllLocalNotifications();
		CyrifenLocalNotifications.ClearAllLocalNotifications();
		CyrifenLocalNotifications.SetAppRunning(true);

		// The stored record refers to a notification that was cancelled just above, so it is
		// dropped.
		if (PlayerPrefs.HasKey(LAST_LOCAL_NOTIF_USER_ACT_PREFS_KEY)) {
			PlayerPrefs.DeleteKey(LAST_LOCAL_NOTIF_USER_ACT_PREFS_KEY);
			PlayerPrefs.Save();
		}

		Controllers.LocalizationController loc = IoC.IoCContainer.Resolve<Controllers.LocalizationController> ();
		// A copy of the keys from which each used key is removed, so messages do not repeat until
		// the copy runs out.
		List<string> locs = new List<string> ();
		foreach (string s in MessageLocalizationKeys) {
			locs.Add(s);
		}

		DateTime notifDateTime = DateTime.Now;
		notifDateTime = notifDateTime.AddSeconds(SecondsBeforeNotification);

		int startFrom = 0;
		int daysToAdd = 4;

		string title = getTitle();
		string iconName = "app_icon";

		// The offset is zero on the first pass and one day after, added to the previous date:
		// +0, +1, +1, +1 days, so four reminders land on four consecutive days.
		for(int i = 0; i < daysToAdd; i++) {
			notifDateTime = notifDateTime.AddDays(startFrom);
			// Times before 19:00 or from 22:00 on are moved to 20:00:00 on the same calendar day,
			// while times from 19:00 to 21:59 stay as they are. For example, 10:15:30 becomes
			// 20:00:00, and 23:40:00 becomes 20:00:00 earlier that day.
			if (notifDateTime.Hour >= (0) && notifDateTime.Hour < (19) || notifDateTime.Hour >= (22)) {
				notifDateTime = notifDateTime.AddHours(20 - notifDateTime.Hour).AddMinutes(0 - notifDateTime.Minute).AddSeconds(0 - notifDateTime.Second);
			}
			string msg = "The Little Prince";
			// Reached only when there are fewer than four keys; keys are then drawn from the full
			// array and may repeat.
			if (locs.Count <= 0) {
				int msgIdx = UnityEngine.Random.Range(0,MessageLocalizationKeys.Length);
				string locKey = MessageLocalizationKeys[msgIdx];
				msg = loc[locKey];
			} else {
				int idx = UnityEngine.Random.Range(0, locs.Count);
				string key = locs[idx];
				msg = loc[key];

				locs.Remove(key);
			}

			CyrifenLocalNotifications.ScheduleLocalNotification(title, msg, iconName, notifDateTime);

			startFrom = 1;
		}
	}

	public void ScheduleLocalNotificationForUserAction(string objId, string msg, double delaySeconds) {

		// Only one user-action notification is kept: a stored one is cancelled before its record
		// is overwritten below.
		if (PlayerPrefs.HasKey(LAST_LOCAL_NOTIF_USER_ACT_PREFS_KEY)) {
			string json = PlayerPrefs.GetString(LAST_LOCAL_NOTIF_USER_ACT_PREFS_KEY);
			JSONObject jo = new JSONObject(json);
			Dictionary<string, string> dict = jo.ToDictionary();
			string notid = dict[NOTIF_ID_KEY];
			CyrifenLocalNotifications.CancelLocalNotification(notid);
			Log("canceled local notif (replace), local notif id:" + notid + " obj id:" + dict[OBJ_ID_JEY]);
		}

		string title = getTitle();
		string iconName = "app_icon";

		DateTime notifDateTime = DateTime.Now;
		notifDateTime = notifDateTime.AddSeconds(delaySeconds);

		string notifId = CyrifenLocalNotifications.ScheduleLocalNotification(title, msg, iconName, notifDateTime);
		JSONObject njo = new JSONObject();
		njo.AddField(NOTIF_ID_KEY, notifId);
		njo.AddField(OBJ_ID_JEY, objId);

		PlayerPrefs.SetString(LAST_LOCAL_NOTIF_USER_ACT_PREFS_KEY, njo.ToString());
		PlayerPrefs.Save();

		Log("scheduled local notif id:" + notifId + " datetime:" + notifDateTime.ToString());
	}

	public void TryCancelScheduledNotificationOnUserActionByObjId(string _objId) {
		if (PlayerPrefs.HasKey(LAST_LOCAL_NOTIF_USER_ACT_PREFS_KEY)) {
			string json = PlayerPrefs.GetString(LAST_LOCAL_NOTIF_USER_ACT_PREFS_KEY);
			JSONObject jo = new JSONObject(json);
			Dictionary<string, string> dict = jo.ToDictionary();
			string objId = dict[OBJ_ID_JEY];
			string notifId = dict[NOTIF_ID_KEY];
			// Cancels only when the stored record belongs to the given object; otherwise the
			// notification stays scheduled.
			if (objId == _objId) {
				CyrifenLocalNotifications.CancelLocalNotification(notifId);
				PlayerPrefs.DeleteKey(LAST_LOCAL_NOTIF_USER_ACT_PREFS_KEY);
				PlayerPrefs.Save();
				Log("canceled local notif (by obj id), local notif id:" + notifId + " obj id:" + objId); 
			}
		}
	}

	void OnApplicationPause(bool pauseStatus) {
		bool appRunning = !pauseStatus;
		// pauseStatus is true while paused, so the plugin receives its negation.
		CyrifenLocalNotifications.SetAppRunning(appRunning);
		Log("Loc Notif Contr. On App Pause. app running " + appRunning);
	}
}
