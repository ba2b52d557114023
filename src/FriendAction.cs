/// <summary>
/// Pairs the acting friend with the target object's id and the kind of action.
/// </summary>
public struct FriendAction {
	public Friend friend;
	public int objectId;
	public FriendActionSubject subject;

	public FriendAction(Friend friend, int objectId, FriendActionSubject subject) {
		this.friend = friend;
		this.objectId = objectId;
		this.subject = subject;
	}
}
