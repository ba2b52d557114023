/// <summary>
/// A friend as a social network gives it.
/// </summary>
public interface ISocialNetworkFriend
{
	string uid { get; }
	string prefixedUid { get; }
	string firstName { get; }
	string lastName { get; }
	string avatar { get; }
}
