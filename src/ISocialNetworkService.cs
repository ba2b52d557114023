using System;
using System.Collections.Generic;

public delegate void SocialNetworkServiceOnFriendsReceived(List<ISocialNetworkFriend> friends);
public delegate void SocialNetworkServiceOnLogout();

/// <summary>
/// One social network's login and friends. prefixedUid and token are what authorization sends;
/// both are null while the service is not logged in.
/// </summary>
public interface ISocialNetworkService
{
	event SocialNetworkServiceOnFriendsReceived OnFriendsReceived;
	event SocialNetworkServiceOnLogout OnLogout;

	string prefixedUid { get; }
	string token { get; }
	bool availableMergeAccounts { get; }

	void login(Action<bool> onSuccess, Action onFailure);
	void logout();
	void getAppFriends();
}
