using PrinoFen.Assets;

namespace PrinoFen.Settings.AppPreferences;

/// <summary>
/// Stores one property of the user-scoped <see cref="AppPreferencesSettings"/>; the name is the
/// designer property name. Every Save writes the user config file.
/// </summary>
public class DefaultAppPreferencesManager<T> : ISettingsManager<T>
{
    private readonly string _settingName;

    public DefaultAppPreferencesManager(string settingName)
    {
        _settingName = settingName;
    }

    public T? Load()
        => (T?)AppPreferencesSettings.Default[_settingName];

    public void Save(T value)
    {
        AppPreferencesSettings.Default[_settingName] = value;
        AppPreferencesSettings.Default.Save();
    }
}
