/// <summary>
/// Holds one friend's profile and progress: ids, names, avatar address, level, current global
/// quest, remaining actions and a big-friend flag. The constructor copies every argument into its
/// field, and isBigFriend is false when the caller omits it.
/// </summary>
public class Friend {
	public string uid;
	public string socialId;
	public string socialPrefixedId;
	public string lastName;
	public string firstName;
	public string avatarUrl;
	public int level;

	public int currentGlobalQuest;
	public int actionsRest;

	public bool isBigFriend;

	public Friend(string uid, string socialId, string socialPrefixedId, string lastName, string firstName, string avatarUrl, int level, int currentGlobalQuest, int actionsRest, bool isBigFriend = false) {
		this.uid = uid;
		this.socialId = socialId;
		this.socialPrefixedId = socialPrefixedId;
		this.lastName = lastName;
		this.firstName = firstName;
		this.avatarUrl = avatarUrl;
		this.level = level;
		this.currentGlobalQuest = currentGlobalQuest;
		this.actionsRest = actionsRest;
		this.isBigFriend = isBigFriend;
	}
}
