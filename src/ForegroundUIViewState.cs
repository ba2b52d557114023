/// <summary>
/// Whose planet the foreground is for: the player's own or a friend's.
/// </summary>
public enum ForegroundUIViewState
{
	Home,
	Friend
}
