/// <summary>
/// Formatted strings for FriendInfoView. Level is already a string, so any number formatting
/// happens before construction.
/// </summary>
public struct FriendInfoViewModel {
	public string name;
	public string avatarUrl;
	public string globalQuestStatus;
	public string level;

	public FriendInfoViewModel(string name, string avatarUrl, string globalQuestStatus, string level) {
		this.name = name;
		this.avatarUrl = avatarUrl;
		this.level = level;
		this.globalQuestStatus = globalQuestStatus;
	}
}
