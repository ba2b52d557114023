/*
 * Shows errors to the user and, after the user dismisses them, performs the follow-up named by the
 * error's action. If the loading screen is displayed, the error appears there and a tap dismisses
 * it. Otherwise the error dialog shows the message and closing it dismisses it. Each path stores
 * one handler delegate, so it can be unsubscribed before it is replaced and after it fires.
 * Dismissal reloads game data, logs out, opens the store link or re-authorizes, depending on the
 * action.
 */
using System;
using IoC;
using Lazy;
using UIControllers;
using UnityEngine;

public class ErrorHandlingService : Controllers.LoggableBehaviour, IProtoErrorHandler
{
	/// <summary>
	/// These are kept as fields because a lambda can only be unsubscribed through the same delegate
	/// instance that was added.
	/// </summary>
	private Action loadingScreenOnTappedHandler;
	private Action errorUIControllerOnClosedHandler;

	private LazyDependency<LoadingScreenUIController> _loadingScreenUIController = new LazyDependency<LoadingScreenUIController>();
	protected LoadingScreenUIController loadingScreenUIController{
		get{
			return _loadingScreenUIController.Force;
		}
	}

	private LazyDependency<ErrorUIController> _errorUIController = new LazyDependency<ErrorUIController>();
	protected ErrorUIController errorUIController{
		get{
			return _errorUIController.Force;
		}
	}

	private LazyDependency<Controllers.GameDataController> _gameDataController = new LazyDependency<Controllers.GameDataController>();
	protected Controllers.GameDataController gameDataController{
		get{
			return _gameDataController.Force;
		}
	}

	private LazyDependency<AuthorizationController> _authorizationController = new LazyDependency<AuthorizationController>();
	protected AuthorizationController authorizationController{
		get{
			return _authorizationController.Force;
		}
	}

	private LazyDependency<ISocialNetworksManager> _socialNetworksManager = new LazyDependency<ISocialNetworksManager>();
	protected ISocialNetworksManager socialNetworksManager{
		get{
			return _socialNetworksManager.Force;
		}
	}

	private LazyDependency<SettingsController> _settingsController = new LazyDependency<SettingsController>();
	protected SettingsController settingsController{
		get{
			return _settingsController.Force;
		}
	}

	private LazyDependency<Controllers.LocalizationController> _localizationController = new LazyDependency<Controllers.LocalizationController>();
	protected Controllers.LocalizationController localizationController{
		get{
			return _localizationController.Force;
		}
	}

	private LazyDependency<PrinceMarketController> _marketController = new LazyDependency<PrinceMarketController>();
	protected PrinceMarketController marketController{
		get{
			return _marketController.Force;
		}
	}

	protected override void Awake(){
		base.Awake();
		IoCContainer.RegisterInstance<ErrorHandlingService>(this);
	}

	private void loadingScreen_onTapped(Error error){
		// Unsubscribing first makes the tap one-shot, so later taps do nothing until a new error
		// subscribes again.
		loadingScreenUIController.Events[LoadingScreenEventType.Tapped] -= loadingScreenOnTappedHandler;
		handleErrorDismiss(error);
	}

	private void errorUIController_onClosed(Error error){
		errorUIController.Events[DialogEventType.OnClosed] -= errorUIControllerOnClosedHandler;
		handleErrorDismiss(error);
	}

	private void handleErrorDismiss(Error error){
		switch(error.action){
			case ErrorAction.Reload:
			case ErrorAction.WaitNewClient:
			gameDataController.loadGameData(true);
			break;
			case ErrorAction.RefreshSocialToken:
			Debug.Log(this + ".handleErrorDismiss: ErrorAction.RefreshSocialToken");
			settingsController.logout();
			break;
			case ErrorAction.OpenStore:
			string link = marketController.getAppLink();
			Application.OpenURL(link);
			break;
			case ErrorAction.Authorize:
			authorizationController.authorize();
			break;
		}
	}

	/// <summary>
	/// Request and response errors are handled identically.
	/// </summary>
	public void handleRequestError(Error requestError){
		handleError(requestError);
	}

	public void handleResponseError(Error responseError){
		handleError(responseError);
	}

	/// <summary>
	/// Displayed is checked when the error arrives, so the path is fixed then, even if the loading
	/// screen hides before dismissal.
	/// </summary>
	public void handleError(Error error){
		string message;
		if(loadingScreenUIController.Displayed){
			// The handler left by an earlier, undismissed error is removed before the lambda is
			// rebuilt for this one, so a tap runs only the newest error's action.
			loadingScreenUIController.Events[LoadingScreenEventType.Tapped] -= loadingScreenOnTappedHandler;
			loadingScreenOnTappedHandler = ()=>{loadingScreen_onTapped(error);};
			loadingScreenUIController.Events[LoadingScreenEventType.Tapped] += loadingScreenOnTappedHandler;

			// Store and new-client errors show the error's own message. Other errors show the raw
			// key "please_click_error" in release builds. In debug builds they show the localized
			// text followed by the message, e.g. "<localized text> (timeout)".
			if(error.action == ErrorAction.OpenStore || error.action == ErrorAction.WaitNewClient){
				message = error.message;
			}else if(Debug.isDebugBuild == false){
				message = "please_click_error";
			}else{
				message = string.Format("{0} ({1})", localizationController["please_click_error"], error.message);
			}
			loadingScreenUIController.error(message);
		}else{
			errorUIController.Events[DialogEventType.OnClosed] -= errorUIControllerOnClosedHandler;
			errorUIControllerOnClosedHandler = ()=>{errorUIController_onClosed(error);};
			errorUIController.Events[DialogEventType.OnClosed] += errorUIControllerOnClosedHandler;
			errorUIController.display(error.message);
		}
	}
}
