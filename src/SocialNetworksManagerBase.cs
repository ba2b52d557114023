using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the available networks with their services. Until a network logs in, the active service
/// is the mock one, which sends no uid or token, so the server knows the player by device.
/// </summary>
public abstract class SocialNetworksManagerBase : ISocialNetworksManager
{
	private Dictionary<SocialNetwork, ISocialNetworkService> services = new Dictionary<SocialNetwork, ISocialNetworkService>();
	private ISocialNetworkService mockService = new MockSocialService();

	public event SocialNetworksManagerOnLoginSuccess OnLoginSuccess;

	protected SocialNetworksManagerBase()
	{
		availableSocialNetworks = new List<SocialNetwork>();
		activeSocialNetworkService = mockService;
	}

	public List<SocialNetwork> availableSocialNetworks { get; private set; }

	public SocialNetwork activeSocialNetwork { get; private set; }

	public ISocialNetworkService activeSocialNetworkService { get; private set; }

	protected void addAvailableNetwork(SocialNetwork socialNetwork, ISocialNetworkService service)
	{
		availableSocialNetworks.Add(socialNetwork);
		services.Add(socialNetwork, service);
	}

	/// <summary>
	/// Without an id the first available network is used. The network becomes active only once
	/// its service reports success; a refused login leaves the active one as it was.
	/// </summary>
	public void login(string socialNetworkId = null)
	{
		SocialNetwork socialNetwork = socialNetworkId == null
			? (availableSocialNetworks.Count > 0 ? availableSocialNetworks[0] : null)
			: availableSocialNetworks.Find(network => network.id == socialNetworkId);
		if (socialNetwork == null)
		{
			Debug.LogFormat("--->>> {0}.login, no network:{1}", this, socialNetworkId);
			return;
		}

		ISocialNetworkService service = services[socialNetwork];
		service.login(isNetworkAwaken => {
			socialNetwork.isConnected = true;
			activeSocialNetwork = socialNetwork;
			activeSocialNetworkService = service;
			if (OnLoginSuccess != null)
			{
				OnLoginSuccess(socialNetwork, isNetworkAwaken);
			}
		}, () => {
			Debug.LogFormat("--->>> {0}.login failed, network:{1}", this, socialNetwork.id);
		});
	}

	public void logout()
	{
		if (activeSocialNetwork == null)
		{
			return;
		}

		ISocialNetworkService service = activeSocialNetworkService;
		activeSocialNetwork.isConnected = false;
		activeSocialNetwork = null;
		activeSocialNetworkService = mockService;
		service.logout();
	}
}
