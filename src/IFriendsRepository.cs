using System.Collections.Generic;

/// <summary>
/// The player's friends, which of them can be visited and how many actions are left on them.
/// </summary>
public interface IFriendsRepository
{
	event FriendsRepositoryOnGotFriends OnGotFriends;

	void requestFriends();
	void invalidateCache();
	Friend getFriend(string uid);
	List<Friend> getFriends();
	List<Friend> getVisitableFriends();
	bool isVisitableFriend(Friend friend);
	void refreshActions(List<KeyValuePair<string, int>> actions);
	void applyFriendAction(FriendAction friendAction);
	void resetActions();

	int visitsCount { get; }
	int visitsLimit { get; set; }
	int actionsLimit { get; set; }
}
