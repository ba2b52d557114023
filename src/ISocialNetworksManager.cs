using System.Collections.Generic;

public delegate void SocialNetworksManagerOnLoginSuccess(SocialNetwork socialNetwork, bool isNetworkAwaken);

/// <summary>
/// The social networks the player can log in with and the one in use. isNetworkAwaken is true
/// when a session the network still held was taken up without asking the player.
/// </summary>
public interface ISocialNetworksManager
{
	event SocialNetworksManagerOnLoginSuccess OnLoginSuccess;

	List<SocialNetwork> availableSocialNetworks { get; }
	SocialNetwork activeSocialNetwork { get; }
	ISocialNetworkService activeSocialNetworkService { get; }

	void login(string socialNetworkId = null);
	void logout();
}
