/*
 * Friends repository built on a fixed in-memory list of three friends. Requests are answered
 * synchronously from that list, and every friend counts as visitable.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendsMockRepository : IFriendsRepository {
	public event FriendsRepositoryOnGotFriends OnGotFriends;

	private List<Friend> friends;

	public FriendsMockRepository() {
		friends = new List<Friend>();
		friends.Add(new Friend(null, null, null, "Last0", "First0", "https://avatars.example/avatar0.jpg", 10, 1, 5));
		friends.Add(new Friend(null, null, null, "Last1", "First1", "https://avatars.example/avatar1.jpg", 30, 30, 2));
		friends.Add(new Friend(null, null, null, "Last3", "First3", "https://avatars.example/avatar3.jpg", 30, 30, 2));
	}

	public Friend getFriend(string uid) {
		return null;
	}

	/// <summary>
	/// OnGotFriends fires synchronously and only when it has a subscriber. Listeners receive the
	/// internal list itself.
	/// </summary>
	public void requestFriends() {
		if (OnGotFriends != null) OnGotFriends(friends);
	}

	/// <summary>
	/// getFriends and getVisitableFriends return the same list instance, so changes made through
	/// either one show up in friendsNumber.
	/// </summary>
	public List<Friend> getFriends() {
		return friends;
	}

	public bool isVisitableFriend(Friend friend) {
		return true;
	}
	
	public List<Friend> getVisitableFriends() {
		return friends;
	}

	public void refreshActions(List<KeyValuePair<string, int>> actions)	{
	}
	
	public void applyFriendAction(FriendAction friendAction) {
	}

	public int friendsNumber {get{ return friends.Count; }}
	public int visitsCount {get{return 0;}}
	/// <summary>
	/// actionsLimit keeps whatever is assigned, while visitsLimit discards assignments and always
	/// reads 0.
	/// </summary>
	public int actionsLimit {get;set;}
	public int visitsLimit {get{return 0;} set{}}

	public void invalidateCache()
	{
		
	}

    public void resetActions()
    {
        
    }
}
