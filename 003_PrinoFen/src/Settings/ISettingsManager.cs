namespace PrinoFen.Settings;

/// <summary>
/// Reads and writes one stored settings value.
/// </summary>
public interface ISettingsManager<T>
{
    /// <summary>
    /// Returns null when nothing is stored.
    /// </summary>
    T? Load();

    void Save(T value);
}
