// Stand-in for the AppsFlyer SDK for Unity: keeps the key, app id and the events sent.
using System.Collections.Generic;

public class AppsFlyer
{
	public class Event
	{
		public string name;
		public Dictionary<string, string> values;
	}

	public static readonly List<Event> sentEvents = new List<Event>();
	public static string devKey { get; private set; }
	public static string appId { get; private set; }

	public static void setAppsFlyerKey(string key)
	{
		devKey = key;
	}

	public static void setAppID(string id)
	{
		appId = id;
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		sentEvents.Add(new Event { name = eventName, values = eventValues });
		UnityEngine.Debug.Log("AppsFlyer event: " + eventName);
	}
}
