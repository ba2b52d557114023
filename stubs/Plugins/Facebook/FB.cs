// Stand-in for Facebook.Unity.FB (Facebook SDK for Unity): signs in as SocialAccount, answers the friends query from its list, and keeps the app events sent. Results come back on a worker thread, as from a native SDK.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result);

	public static class FB
	{
		public class AppEvent
		{
			public string name;
			public float? valueToSum;
			public string currency;
			public Dictionary<string, object> parameters;
		}

		public static readonly List<AppEvent> sentEvents = new List<AppEvent>();

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		/// <summary>
		/// Permissions are ignored here, unlike the SDK, which requests them from the user.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<LoginResult> callback)
		{
			string uid = SocialAccount.uid;
			string token = SocialAccount.token;
			Task.Run(() => {
				LoginResult result = new LoginResult();
				if (uid == null)
					result.Error = "Sign-in refused";
				else
					result.AccessToken = AccessToken.CurrentAccessToken = new AccessToken(token, uid);
				callback(result);
			});
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>
		/// The method is ignored, and only /me/friends gets data; any other query returns an empty
		/// list instead of calling the Graph API.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<GraphResult> callback)
		{
			bool loggedIn = IsLoggedIn;
			List<object> data = new List<object>();
			if (loggedIn && query.StartsWith("/me/friends"))
			{
				foreach (SocialAccount.Friend friend in SocialAccount.friends)
					data.Add(new Dictionary<string, object> { { "id", friend.uid }, { "first_name", friend.firstName }, { "last_name", friend.lastName } });
			}
			Task.Run(() => {
				GraphResult result = new GraphResult();
				if (loggedIn)
					result.ResultDictionary = new Dictionary<string, object> { { "data", data } };
				else
					result.Error = "Not signed in";
				callback(result);
			});
		}

		public static void ActivateApp()
		{
			Send(new AppEvent { name = "fb_mobile_activate_app" });
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			Send(new AppEvent { name = logEvent, valueToSum = valueToSum, parameters = parameters });
		}

		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
		{
			Send(new AppEvent { name = "fb_mobile_purchase", valueToSum = logPurchase, currency = currency, parameters = parameters });
		}

		static void Send(AppEvent appEvent)
		{
			lock (sentEvents)
				sentEvents.Add(appEvent);
			UnityEngine.Debug.Log("Facebook event: " + appEvent.name + (appEvent.valueToSum.HasValue ? " " + appEvent.valueToSum + " " + appEvent.currency : ""));
		}
	}
}
