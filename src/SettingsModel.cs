/// <summary>
/// Player settings whose public fields SettingsManager stores as JSON: audio toggles, the active
/// social network, camera state and zoom, intro progress and unwatched-shop flags.
/// </summary>
public class SettingsModel {
	public enum CameraState { Space, Planet };

	public bool musicToggle;
	public bool soundsToggle;
	public string activeSocialNetwork;
	public CameraState cameraState;
	public float cameraZoom;
	public bool introFinished;
	public bool haveUnwatchedBuildingsInShop;
	public bool haveUnwatchedAnimalsInShop;
	public bool haveUnwatchedPlantsInShop;
	/// <summary>
	/// Defaults: all toggles and flags false, no social network, Space camera at zoom 1.
	/// </summary>
	public static SettingsModel getDefault() {
		SettingsModel settingsModel = new SettingsModel();
		settingsModel.musicToggle = false;
		settingsModel.soundsToggle = false;
		settingsModel.activeSocialNetwork = null;
		settingsModel.cameraState = CameraState.Space;
		settingsModel.cameraZoom = 1;
		settingsModel.introFinished = false;
		settingsModel.haveUnwatchedBuildingsInShop = false;
		settingsModel.haveUnwatchedAnimalsInShop = false;
		settingsModel.haveUnwatchedPlantsInShop = false;
		return settingsModel;
	}
}
