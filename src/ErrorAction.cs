/// <summary>
/// Steps the client can take after an Error, carried in its action field.
/// </summary>
public enum ErrorAction {
	Reload,
	WaitNewClient,
	RefreshSocialToken,
	OpenStore,
	Authorize,
	Inaction
}
