/*
 * Contract for loading, saving and restoring default SettingsModel values.
 */
using UnityEngine;

public interface ISettingsManager
{
    SettingsModel getSettings();

    void saveSettings(SettingsModel settings);

    void resetSettings();
}
