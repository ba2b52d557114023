/*
 * Routes a social button click to the settings controller: logout when the view is in the
 * connected state, otherwise login with the view's model.
 */
using UnityEngine;

public class SettingsSocialButtonController : MonoBehaviour {
	public SettingsSocialButtonView view;

	private Lazy.LazyDependency<SettingsController> _settingsController = new Lazy.LazyDependency<SettingsController>();

	protected SettingsController settingsController {get {return _settingsController.Force;}}

	public void onClick(){
		if(view.isConnectedState){
			settingsController.onLogoutClick();
		}else{
			settingsController.onLoginClick(view.viewModel);
		}
	}
}
