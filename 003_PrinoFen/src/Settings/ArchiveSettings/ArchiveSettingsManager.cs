using Dlms.Client.DlmsObjectModels;

namespace PrinoFen.Settings.ArchiveSettings;

/// <summary>
/// Stores the <see cref="ArchiveSettingsDto"/> of one archive in the user-scoped
/// <see cref="PrinoFen.Assets.ArchiveSettings"/>, whose property names are the archive objects'
/// names (e.g. VirtualDayArchiveProfileWithScaler). An archive without such a property has
/// nothing stored and its changes are not kept.
/// </summary>
public class ArchiveSettingsManager : ISettingsManager<ArchiveSettingsDto>
{
    private readonly string _settingName;

    public ArchiveSettingsManager(SpodesObject archive)
    {
        _settingName = archive.ToString();
    }

    private static global::PrinoFen.Assets.ArchiveSettings Settings
        => global::PrinoFen.Assets.ArchiveSettings.Default;

    private bool IsStored => Settings.Properties[_settingName] != null;

    public ArchiveSettingsDto? Load()
        => IsStored ? (ArchiveSettingsDto?)Settings[_settingName] : null;

    public void Save(ArchiveSettingsDto value)
    {
        if (!IsStored)
            return;
        Settings[_settingName] = value;
        Settings.Save();
    }
}
