namespace PrinoFen.Settings.ConnectionSettings;

/// <summary>
/// Stores one property of the user-scoped <see cref="PrinoFen.Assets.ConnectionSettings"/>; the name
/// is the designer property name. Every Save writes the user config file.
/// </summary>
public class DefaultConnectionSettingsManager<T> : ISettingsManager<T>
{
    private readonly string _settingName;

    public DefaultConnectionSettingsManager(string settingName)
    {
        _settingName = settingName;
    }

    /// <summary>
    /// Read on every call, so values restored by Reset or Reload are seen.
    /// </summary>
    public T? Load()
        => (T?)global::PrinoFen.Assets.ConnectionSettings.Default[_settingName];

    public void Save(T value)
    {
        global::PrinoFen.Assets.ConnectionSettings.Default[_settingName] = value;
        global::PrinoFen.Assets.ConnectionSettings.Default.Save();
    }
}
