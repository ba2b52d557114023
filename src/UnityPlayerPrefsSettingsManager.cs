/*
 * Keeps settings as JSON in PlayerPrefs under one key. It reads them at most once into a cache and
 * returns that same object on later calls, so changes made to it are seen before saving.
 */
using UnityEngine;

public class UnityPlayerPrefsSettingsManager : ISettingsManager
{
    const string Key = "settings";
    SettingsModel cache;

    public SettingsModel getSettings()
    {
        if (cache == null)
        {
            if (PlayerPrefs.HasKey(Key))
            {
                cache = JsonUtility.FromJson<SettingsModel>(PlayerPrefs.GetString(Key));
            }
            else
            {
                cache = SettingsModel.getDefault();
            }
        }
        return cache;
    }

    public void saveSettings(SettingsModel settings)
    {
        string json = JsonUtility.ToJson(settings);
        PlayerPrefs.SetString(Key, json);

        // The saved object becomes the cache, so later getSettings calls return it without
        // reparsing.
        cache = settings;
    }

    public void resetSettings()
    {
        SettingsModel settings = SettingsModel.getDefault();
        saveSettings(settings);
    }
}
