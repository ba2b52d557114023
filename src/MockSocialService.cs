using System;
using System.Collections.Generic;

/// <summary>
/// The service in use while no social network is logged in: no uid or token, nothing to merge,
/// and an empty friend list, so only the server's own friend is shown.
/// </summary>
public class MockSocialService : ISocialNetworkService
{
	public event SocialNetworkServiceOnFriendsReceived OnFriendsReceived;
	public event SocialNetworkServiceOnLogout OnLogout;

	public string prefixedUid { get { return null; } }

	public string token { get { return null; } }

	public bool availableMergeAccounts { get { return false; } }

	public void login(Action<bool> onSuccess, Action onFailure)
	{
		onFailure();
	}

	public void logout()
	{
		if (OnLogout != null)
		{
			OnLogout();
		}
	}

	public void getAppFriends()
	{
		if (OnFriendsReceived != null)
		{
			OnFriendsReceived(new List<ISocialNetworkFriend>());
		}
	}
}
