/*
 * Drives the settings panel. On enable it registers itself in the IoC container and subscribes to
 * social login success, and each button handler acts on social networks, the store link or
 * troubleshooting before hiding the view. A login click only starts the social login; the active
 * network is saved and the accounts merged when the login-success event arrives. Logging out
 * clears the saved network, logs out of the social manager and runs authorization again.
 */
using UnityEngine;

public class SettingsController : Controllers.LoggableBehaviour {
	public SettingsView view;

	private Lazy.LazyDependency<ISocialNetworksManager> _socialNetworksManager = new Lazy.LazyDependency<ISocialNetworksManager>();
	private Lazy.LazyDependency<AuthorizationController> _authorizationController = new Lazy.LazyDependency<AuthorizationController>();
	private Lazy.LazyDependency<ISettingsManager> _settingsManager = new Lazy.LazyDependency<ISettingsManager>();
	private Lazy.LazyDependency<TroubleshootingController> _troubleshootingController = new Lazy.LazyDependency<TroubleshootingController>();
	private Lazy.LazyDependency<PrinceMarketController> _marketController = new Lazy.LazyDependency<PrinceMarketController>();

	protected ISocialNetworksManager socialNetworksManager {get {return _socialNetworksManager.Force;}}
	protected AuthorizationController authorizationController {get {return _authorizationController.Force;}}
	protected ISettingsManager settingsManager {get {return _settingsManager.Force;}}
	protected TroubleshootingController troubleshootingController {get {return _troubleshootingController.Force;}}
	protected PrinceMarketController marketController {get {return _marketController.Force;}}


	public void OnEnable() {
		IoC.IoCContainer.RegisterInstance<SettingsController>(this);
		socialNetworksManager.OnLoginSuccess += SocialNetworksManager_OnLoginSuccess;
	}

	/// <summary>
	/// Unsubscribing here pairs with OnEnable, so re-enabling the component does not leave a second
	/// handler attached.
	/// </summary>
	public void OnDisable() {
		socialNetworksManager.OnLoginSuccess -= SocialNetworksManager_OnLoginSuccess;
	}

	/// <summary>
	/// Builds one button view model per available social network, each carrying the network's id
	/// and whether it is connected.
	/// </summary>
	public void onSettingsButtonClick() {
		view.display(new SettingsViewModel(
			socialNetworksManager.availableSocialNetworks.ConvertAll(socialNetworkModel => 
				new SettingsSocialButtonViewModel(socialNetworkModel.id, socialNetworkModel.isConnected)
			)
		));
	}

	public void onSettingsCloseClick() {
		view.hide();
	}

	public void onRateUsButtonClick() {
		string link = marketController.getAppLink();
		Application.OpenURL(link);
		view.hide();
	}

	public void onReportTroublesButtonClick() {
        troubleshootingController.sendHavingTroublesEmail();
		view.hide();
	}

    public void onSocialButtonClick(SettingsSocialButtonViewModel socialButtonViewModel) {
        socialNetworksManager.login(socialButtonViewModel.id);
        view.hide();
    }

    public void saveSocialNetworkAsActive(SocialNetwork socialNetwork) {
        SettingsModel settings = settingsManager.getSettings();
        // A null network stores null, which is how logout clears the active network.
        settings.activeSocialNetwork = (socialNetwork == null) ? null : socialNetwork.id;
        settingsManager.saveSettings(settings);
    }

    public void onLoginClick(SettingsSocialButtonViewModel socialButtonViewModel) {
		onSocialButtonClick(socialButtonViewModel);
	}

	public void onLogoutClick() {
		logout();
		view.hide();
	}

	/// <summary>
	/// The saved network is cleared before the social logout, and authorize runs last.
	/// </summary>
	public void logout() {
		saveSocialNetworkAsActive(null);
		socialNetworksManager.logout();
		authorizationController.authorize();
	}

	public void onFriendsClick() {
		socialNetworksManager.activeSocialNetworkService.getAppFriends();
	}

	void SocialNetworksManager_OnLoginSuccess(SocialNetwork socialNetwork, bool isNetworkAwaken) {
		// Logins reported with isNetworkAwaken set leave the saved network and the accounts
		// untouched; only other logins save and merge.
		if (!isNetworkAwaken) {
			saveSocialNetworkAsActive(socialNetwork);
			authorizationController.mergeAccounts();
		}
	}
}
