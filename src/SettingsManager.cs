/*
 * Keeps one cached SettingsModel, loaded on first request from PlayerPrefs JSON or from defaults,
 * and defers any write that comes within a second of the last flush.
 */
using UnityEngine;
using Utils;

public class SettingsManager : Controllers.LoggableBehaviour, ISettingsManager {
	const string Key = "settings";
	const float flushPeriod = 1;

	SettingsModel cache;

	float lastFlushTime = 0;

	protected override void Awake() {
		base.Awake();
		IoC.IoCContainer.RegisterInstance<ISettingsManager>(this);
		Loggable = false;
	}

	public SettingsModel getSettings() {
		Log("getSettings cache: '" + cache + "'; " + PlayerPrefs.HasKey(Key));
		if (cache == null) {
			if (PlayerPrefs.HasKey(Key)) {
				Log("PlayerPrefs.GetString(Key) " + PlayerPrefs.GetString(Key));
				cache = JsonUtility.FromJson<SettingsModel>(PlayerPrefs.GetString(Key)); 
			} else {
				cache = SettingsModel.getDefault();
			}
		} 
		Log("getSettings " + cache.cameraState + " " + cache.cameraZoom);
		// The returned object is the cache itself, so edits to it change the cache even before
		// saveSettings is called.
		return cache;
	}

	void flush() {
		lastFlushTime = Time.time;
		string json = JsonUtility.ToJson(cache);
		PlayerPrefs.SetString(Key, json);
		PlayerPrefs.Save();
		Log("flush settings " + json);
	}

	public void saveSettings(SettingsModel settings) {
		Log("saveSettings " + settings.cameraState + " " + settings.cameraZoom);
		cache = settings;
		// Example: with the last flush at 10.0 s and a save at 10.4 s the difference is 0.4, so
		// flush is scheduled 0.6 s later; saves more than a second apart flush at once.
		float waitSomeTime = Time.time - lastFlushTime;
		if (waitSomeTime > flushPeriod) {
			flush();
		} else {
			this.InvokeUnique("flush", flushPeriod - waitSomeTime);
		}
	}

	public void resetSettings() {
		SettingsModel settings = SettingsModel.getDefault();
		saveSettings(settings);
	}
}
