// Stand-in for the Java class com.vk.sdk.api.VKRequest of the VK Android SDK: answers friends.get, friends.getAppUsers and users.get from SocialAccount's list, as VK's JSON.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace com.vk.sdk.api
{
	public class VKRequest
	{
		readonly string method;
		readonly VKParameters parameters;

		public VKRequest(string method, VKParameters parameters)
		{
			this.method = method;
			this.parameters = parameters;
		}

		/// <summary>
		/// No network call is made: the JSON is built at once from SocialAccount, and user ids go
		/// out as strings, whereas the VK API returns them as numbers.
		/// </summary>
		public void executeWithListener(AndroidJavaProxy listener)
		{
			if (!VKSdk.isLoggedIn())
			{
				listener.Invoke("onError", new object[] { new VKError { errorCode = VKError.AUTHORIZATION_FAILED, errorMessage = "User authorization failed" } });
				return;
			}
			listener.Invoke("onComplete", new object[] { new VKResponse { responseString = JsonSerializer.Serialize(new Dictionary<string, object> { { "response", answer() } }) } });
		}

		object answer()
		{
			List<object> friends = new List<object>();
			List<string> ids = new List<string>();
			foreach (SocialAccount.Friend friend in SocialAccount.friends)
			{
				friends.Add(user(friend.uid, friend.firstName, friend.lastName));
				ids.Add(friend.uid);
			}
			switch (method)
			{
				case "friends.get":
					return new Dictionary<string, object> { { "count", friends.Count }, { "items", friends } };
				case "friends.getAppUsers":
					return ids;
				default:
					string asked;
					if (!parameters.TryGetValue("user_ids", out asked))
						return new List<object> { user(VKSdk.getAccessToken().userId, "", "") };
					List<object> users = new List<object>();
					foreach (string id in asked.Split(','))
					{
						SocialAccount.Friend friend = SocialAccount.friends.Find(f => f.uid == id);
						if (friend != null)
							users.Add(user(friend.uid, friend.firstName, friend.lastName));
					}
					return users;
			}
		}

		static Dictionary<string, object> user(string id, string firstName, string lastName)
		{
			return new Dictionary<string, object> { { "id", id }, { "first_name", firstName }, { "last_name", lastName } };
		}
	}
}
