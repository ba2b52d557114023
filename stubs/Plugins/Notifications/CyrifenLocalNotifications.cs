// Stand-in for the native local-notifications plugin (ru.cyrifen.unity.notifications): keeps what is scheduled, cancelled and cleared instead of handing it to the phone.
using System;
using System.Collections.Generic;

namespace ru.cyrifen.unity.notifications
{
	public static class CyrifenLocalNotifications
	{
		public class Notification
		{
			public string id;
			public string title;
			public string message;
			public string iconName;
			public DateTime fireDate;
		}

		static int lastId;

		public static readonly List<Notification> scheduled = new List<Notification>();
		public static readonly List<Notification> cancelled = new List<Notification>();
		public static bool appRunning { get; private set; }

		public static string ScheduleLocalNotification(string title, string message, string iconName, DateTime fireDate)
		{
			Notification notification = new Notification { id = (++lastId).ToString(), title = title, message = message, iconName = iconName, fireDate = fireDate };
			scheduled.Add(notification);
			UnityEngine.Debug.Log("Local notification " + notification.id + " scheduled at " + fireDate + ": " + title + " / " + message);
			return notification.id;
		}

		public static void CancelLocalNotification(string id)
		{
			Notification notification = scheduled.Find(n => n.id == id);
			if (notification == null)
				return;
			scheduled.Remove(notification);
			cancelled.Add(notification);
			UnityEngine.Debug.Log("Local notification " + id + " cancelled");
		}

		public static void CancelAllLocalNotifications()
		{
			cancelled.AddRange(scheduled);
			scheduled.Clear();
		}

		public static void ClearAllLocalNotifications()
		{
			scheduled.RemoveAll(n => n.fireDate <= DateTime.Now);
		}

		public static void SetAppRunning(bool running)
		{
			appRunning = running;
		}
	}
}
