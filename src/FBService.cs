using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Facebook login and friends. The SDK answers on its own thread, so each answer is handed to the
/// main thread runner before it reaches the game. Uids are sent with the "fb_" prefix.
/// </summary>
public class FBService : ISocialNetworkService
{
	private const string UID_PREFIX = "fb_";
	private static readonly List<string> permissions = new List<string> { "public_profile", "user_friends" };

	private IMainThreadActionRunner mainThreadActionRunner;

	public event SocialNetworkServiceOnFriendsReceived OnFriendsReceived;
	public event SocialNetworkServiceOnLogout OnLogout;

	public FBService(IMainThreadActionRunner mainThreadActionRunner)
	{
		this.mainThreadActionRunner = mainThreadActionRunner;
	}

	public string prefixedUid { get { return FB.IsLoggedIn ? UID_PREFIX + AccessToken.CurrentAccessToken.UserId : null; } }

	public string token { get { return FB.IsLoggedIn ? AccessToken.CurrentAccessToken.TokenString : null; } }

	public bool availableMergeAccounts { get { return true; } }

	/// <summary>
	/// A session the SDK still holds is taken at once, as an awakened login.
	/// </summary>
	public void login(Action<bool> onSuccess, Action onFailure)
	{
		if (FB.IsLoggedIn)
		{
			onSuccess(true);
			return;
		}

		FB.LogInWithReadPermissions(permissions, result => mainThreadActionRunner.run(() => {
			if (string.IsNullOrEmpty(result.Error) && result.AccessToken != null)
			{
				onSuccess(false);
			}
			else
			{
				Debug.LogFormat("--->>> {0}.login failed, error:{1}", this, result.Error);
				onFailure();
			}
		}));
	}

	public void logout()
	{
		FB.LogOut();
		if (OnLogout != null)
		{
			OnLogout();
		}
	}

	public void getAppFriends()
	{
		FB.API("/me/friends?fields=id,first_name,last_name,picture", HttpMethod.GET, result => mainThreadActionRunner.run(() => {
			if (!string.IsNullOrEmpty(result.Error))
			{
				Debug.LogFormat("--->>> {0}.getAppFriends failed, error:{1}", this, result.Error);
				return;
			}

			List<ISocialNetworkFriend> friends = new List<ISocialNetworkFriend>();
			foreach (object item in (IEnumerable<object>)result.ResultDictionary["data"])
			{
				IDictionary<string, object> data = (IDictionary<string, object>)item;
				string uid = (string)data["id"];
				friends.Add(new FBUser(uid, UID_PREFIX + uid, (string)data["first_name"], (string)data["last_name"], pictureUrl(data)));
			}
			if (OnFriendsReceived != null)
			{
				OnFriendsReceived(friends);
			}
		}));
	}

	/// <summary>
	/// The picture comes as {"picture":{"data":{"url":...}}}; a friend without one gets null.
	/// </summary>
	private static string pictureUrl(IDictionary<string, object> data)
	{
		object picture;
		if (!data.TryGetValue("picture", out picture))
		{
			return null;
		}
		IDictionary<string, object> pictureData = ((IDictionary<string, object>)picture)["data"] as IDictionary<string, object>;
		return pictureData == null ? null : pictureData["url"] as string;
	}
}
